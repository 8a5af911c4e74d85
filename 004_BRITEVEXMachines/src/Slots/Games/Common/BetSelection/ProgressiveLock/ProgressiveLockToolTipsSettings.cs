namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    /// <summary>The ids of the bottom panel's two tool tips a progressive lock shows (the machine sets them).</summary>
    public class ProgressiveLockToolTipsSettings
    {
        /// <summary>The tool tip telling the progressive is unlocked (the bet went up into its range).</summary>
        public string IncreaseToolTipId;

        /// <summary>The tool tip telling the progressive is locked (the bet went down below its range).</summary>
        public string DecreaseToolTipId;
    }
}
