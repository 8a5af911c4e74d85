namespace BRITEVEX.Shared.Payments.View
{
    /// <summary>
    /// Represents popup result. If user just closes popup window
    /// view controller will return <see cref="BackToGame"/> result. If
    /// user clicks button inside popup window view controller will
    /// return <see cref="TryAgain"/> result.
    /// </summary>
    public enum ReplayBonusPopupResult
    {
        /// <summary>
        /// All clients should use this result, 
        /// for popup window to be closed after unknown user action.
        /// </summary>
        BackToGame,

        /// <summary>
        /// All clients should use this response
        /// as a confirmation for user's action.
        /// </summary>
        TryAgain
    }
}
