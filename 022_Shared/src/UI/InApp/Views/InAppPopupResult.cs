namespace BRITEVEX.Shared.InApp.Views
{
    /// <summary>
    /// Represents popup result. If user just closes popup window
    /// view controller will return <see cref="Closed"/> result. If
    /// user clicks button inside popup window view controller will
    /// return <see cref="Action"/> result.
    /// </summary>
    public enum InAppPopupResult
    {
        /// <summary>
        /// All clients should use this result, 
        /// for popup window to be closed after unknown user action.
        /// </summary>
        Closed,

        /// <summary>
        /// All clients should use this response
        /// as a confirmation for user's action.
        /// </summary>
        Action,

        Close = Closed,
        ActionTriggered = Action,
    }
}
