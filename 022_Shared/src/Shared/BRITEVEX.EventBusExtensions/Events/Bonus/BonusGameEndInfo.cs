/*
 * Records how a bonus game ended as a win amount and an integer win type, both fixed at
 * construction.
 */
namespace BRITEVEX.EventBusExtensions.Events.Bonus
{
    public class BonusGameEndInfo
    {
        public readonly double WinAmount;
        public readonly int WinType;

        public BonusGameEndInfo(double winAmount, int winType)
        {
            WinAmount = winAmount;
            WinType = winType;
        }
    }
}
