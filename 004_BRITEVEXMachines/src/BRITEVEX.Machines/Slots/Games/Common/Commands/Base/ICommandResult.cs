/*
 * Exposes a command result. T is covariant (out), so an ICommandResult<string> can be used as an
 * ICommandResult<object>.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
	public interface ICommandResult<out T>
    {
        T Result { get; }
    }
}
