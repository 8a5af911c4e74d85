/*
 * Builds a command whose result is a Task from a popup command context and event info.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IShowPopupCommandBuilder
    {
        ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo);
    }
}
