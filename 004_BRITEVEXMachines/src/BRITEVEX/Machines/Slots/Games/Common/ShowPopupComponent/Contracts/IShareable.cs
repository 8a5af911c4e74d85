/*
 * Lets a popup receive its share action, an async function from ISharing to ShareResult, and its
 * sharing settings.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IShareable
    {
        void SetShareAction(Func<ISharing, Task<ShareResult>> shareAction);
        void SetSharingSettings(MachinePopupSharingSettings sharingSettings);
    }
}
