/*
 * Contract for a command that runs through one parameterless Execute call.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
    public interface IBaseCommand
    {
        void Execute();
    }
}
