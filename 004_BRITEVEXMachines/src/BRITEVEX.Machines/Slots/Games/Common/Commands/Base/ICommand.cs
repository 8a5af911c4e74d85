/*
 * Declares its own parameterless void Execute with new, hiding any Execute inherited from
 * IBaseCommand.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
    public interface ICommand : IBaseCommand
    {
        new void Execute();
    }
}
