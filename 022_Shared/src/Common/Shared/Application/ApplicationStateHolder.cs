/*
 * Keeps the current ApplicationState in a settable property that other code reads and writes.
 */
using SYDENOR.Common.GameState;
using BRITEVEX.Contracts.GameState;


namespace BRITEVEX.Shared.Application
{
    public class ApplicationStateHolder : IApplicationStateHolder
    {
        public ApplicationState ApplicationState { get; set; }
    }
}
