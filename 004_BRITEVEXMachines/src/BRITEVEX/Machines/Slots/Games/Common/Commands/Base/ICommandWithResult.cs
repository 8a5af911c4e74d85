/*
 * A command that also yields a result of covariant type T.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
    public interface ICommandWithResult<out T> : ICommand, ICommandResult<T>
    {
    }
}
