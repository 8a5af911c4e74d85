/*
 * Gives ApplicationState.None the name NotInitialized. Because it is a const, callers compile the
 * value in.
 */
using SYDENOR.Common.GameState;

namespace SYDENOR.Common.View.Communication
{
    public static class ObservableViewApplicationState
    {
        public const ApplicationState NotInitialized = ApplicationState.None;
    }
}
