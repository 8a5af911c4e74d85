/*
 * Balance component that drops balance additions while the slot is in free spins and passes them
 * to the base component at all other times.
 */
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// Non-switchable version of BalanceComponent, disables balance tracking during freespins.
    /// </summary>
    class IgnoreFreespinsBalanceComponent : BalanceComponent
    {
        public IgnoreFreespinsBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {

        }

        protected override void AddBalance(double amount)
        {
            // The state is checked on every call, so additions resume as soon as free spins end.
            if (GameEnvironment.SlotState.IsFreespins == false)
                base.AddBalance(amount);
        }
    }
}
