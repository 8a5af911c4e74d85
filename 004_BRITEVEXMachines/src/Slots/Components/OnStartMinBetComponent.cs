/*
 * Sets the bet to its minimum through the injected BetManager when the component starts.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    internal class OnStartMinBetComponent : SlotComponentBase
    {
        private readonly BetManager _betManager;

        public OnStartMinBetComponent(BetManager betManager)
        {
            _betManager = betManager;
        }

        protected override void OnStart()
        {
            _betManager.SetMinBet();
        }
    }
}
