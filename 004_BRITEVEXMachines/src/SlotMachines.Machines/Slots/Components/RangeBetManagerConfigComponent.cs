/*
 * Sets the bet manager's lines step on initialization from the public LinesStep field, using 10
 * when the field is zero or negative.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    internal class RangeBetManagerConfigComponent : SlotComponentBase
    {
        private readonly BetManager _betManager;
        public int LinesStep;

        public RangeBetManagerConfigComponent(BetManager betManager)
        {
            _betManager = betManager;
        }

        protected override void OnInitialize()
        {
            _betManager.ConfigureLines(LinesStep > 0 ? LinesStep : 10);
        }
    }
}
