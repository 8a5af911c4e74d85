/*
 * Plain settings holder for two tooltip ids, one for increase and one for decrease.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    public class ProgressiveLockToolTipsSettings
    {
        public string IncreaseToolTipId;

        public string DecreaseToolTipId;
    }
}
