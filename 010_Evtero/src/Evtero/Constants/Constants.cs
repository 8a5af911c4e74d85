namespace Evtero.Constants
{
    /// <summary>Engine-wide numeric constants (other versions' Evtero.Constants, which the feature-bet components read).</summary>
    public static class Constants
    {
        /// <summary>
        /// The smallest difference between two bet values or multipliers that counts as a change; below it they are equal.
        /// Value chosen: no file of the first commit gives it (bets and multipliers step by far more than this).
        /// </summary>
        public const double MinDiff = 0.0001;
    }
}
