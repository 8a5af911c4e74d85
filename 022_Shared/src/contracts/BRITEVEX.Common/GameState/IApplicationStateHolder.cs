/*
 * Holds the current application state as a value that can be read and set.
 */
using SYDENOR.Common.GameState;

namespace BRITEVEX.Contracts.GameState
{
    public interface IApplicationStateHolder
    {
        ApplicationState ApplicationState { get; set; }
    }
}
