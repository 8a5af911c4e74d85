using ReelsEngine.BaseGame;

namespace SM.ContributiveBonus.Api
{
    // What a machine hands the contributive bonus module to put up its indicator ("InitIndicator"): the action the
    // machine's init animations wait on (skipped by the module once the indicator is up), the total bet the indicator
    // starts from, and where it goes: the controller holding the machine's view, and the holder node (its id, and which
    // of the nodes of that id, 0 being the first).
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
