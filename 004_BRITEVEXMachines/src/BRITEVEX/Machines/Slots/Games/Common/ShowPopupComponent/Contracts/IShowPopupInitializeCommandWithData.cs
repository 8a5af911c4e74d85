/*
 * A command with a covariant result that receives a path, event info, UI factory, share action and
 * sharing settings through SetData.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IShowPopupInitializeCommandWithData<out T> : ICommandWithResult<T>
    {
        void SetData(string path, IShowPopupEventInfo showPopupEventInfo, MachinesUIFactory machineUiFactory, Func<ISharing, Task<ShareResult>> shareAction, MachinePopupSharingSettings machinePopupSharingSettings);
    }
}
