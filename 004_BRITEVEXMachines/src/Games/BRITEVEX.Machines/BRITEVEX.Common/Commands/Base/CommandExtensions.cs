/*
 * Lets a result command run and return its result in one call; each call runs Execute again.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
    public static class CommandsExtensions
    {
        public static T GetCommandResult<T>(this ICommandWithResult<T> command)
        {
            command.Execute();
            return command.Result;
        }
    }
}
