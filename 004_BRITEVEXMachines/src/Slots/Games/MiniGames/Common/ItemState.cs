namespace BRITEVEX.Machines.MiniGames.Common
{
    /// <summary>
    ///     Item state
    /// </summary>
    public enum ItemState
    {
        /// <summary>
        ///     Default
        /// </summary>
        Default,

        /// <summary>
        ///     Static
        /// </summary>
        Static,

        /// <summary>
        ///     Dim
        /// </summary>
        Dim,

        /// <summary>
        ///     Win
        /// </summary>
        Win,

        /// <summary>
        ///     Lose
        /// </summary>
        Lose
    }
}
