using SYDENOR.Common.GameState;

namespace SYDENOR.Common.View.Communication
{
    /// <summary>
    /// The application states of an observed view context as another version names them (MachineActivityListenerPresenter):
    /// a context no view has been shown in yet has no application state (ObservableViewContext starts with None).
    /// </summary>
    public static class ObservableViewApplicationState
    {
        public const ApplicationState NotInitialized = ApplicationState.None;
    }
}
