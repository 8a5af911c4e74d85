/*
 * Command contract that pulls user messages for one trigger event, with an optional event value
 * and settings.
 */
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface IPullUserMessagesForSpecifiedTriggerCommand
    {
        Task<bool> Execute(InAppEventType inAppEventType, string eventValue = null, InAppModelSettings inAppModelSettings = null);
    }
}
