/*
 * Immutable bundle of a WaitAction, the total bet, a controller name, a holder index and a holder
 * id. The constructor stores each argument as given, so nulls and negative indices pass through
 * unchanged.
 */
using ReelsEngine.BaseGame;

namespace SM.ContributiveBonus.Api
{
    public class ContributiveBonusInitIndicatorConfiguration
    {
        public ContributiveBonusInitIndicatorConfiguration(WaitAction waitAction, double totalBet, string controllerName,
            int holderIndex, string holderId)
        {
            WaitAction = waitAction;
            TotalBet = totalBet;
            ControllerName = controllerName;
            HolderIndex = holderIndex;
            HolderId = holderId;
        }

        public WaitAction WaitAction { get; }
        public double TotalBet { get; }
        public string ControllerName { get; }
        public int HolderIndex { get; }
        public string HolderId { get; }
    }
}
