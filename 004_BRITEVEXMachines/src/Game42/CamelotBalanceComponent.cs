/*
 * Changes how wins reach the balance in the Camelot game. During regular free spins, a
 * BonusGameEndedEvent is never passed to the base handler. Its amount is only stored in
 * CamelotUtils.BonusAmountOnLastFreeSpin, and only on the gift spin, so the end-of-free-spins
 * popup can add it to its total. During free spins, except the gift spin, AddBalance blinks the
 * sword indicator instead of crediting. CamelotEndFreeSpinPopup later credits the amount through
 * AddBalanceManually.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    internal class CamelotBalanceComponent : BalanceComponent
    {
        private readonly CamelotSwordIndicatorComponent _swordIndicatorComponent;

        public CamelotBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CamelotSwordIndicatorComponent swordIndicatorComponent) : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
            _swordIndicatorComponent = swordIndicatorComponent;
        }

        protected override void ProcessWinAmountEvent(WinAmountEvent e)
        {
            var bonusGameEndedEvent = e as BonusGameEndedEvent;
            if (bonusGameEndedEvent != null && CamelotUtils.IsRegularFreespins)
            {
                var response = StateMachine.Bonus.CurrentResponse;
                var spinResult = response.AsNre().spinResult;
                // Stores the bonus only when free spins were awarded and the spin count equals the
                // gift count. Example: totalFreeSpins 7, freeSpins 3, giftFreeSpins 3 stores the
                // amount; freeSpins 2 stores nothing.
                if (spinResult.totalFreeSpins > 0 && spinResult.freeSpins == spinResult.giftFreeSpins)
                {
                    CamelotUtils.BonusAmountOnLastFreeSpin = bonusGameEndedEvent.WinAmount;
                }

                // Returns here even when nothing was stored, so these bonus wins never go through
                // the base win handling.
                return;
            }

            base.ProcessWinAmountEvent(e);
        }

        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            // Credits normally outside free spins, or on the gift spin, where FreeSpins.Count
            // equals GiftFreeSpins. Any other free spin only blinks the sword indicator.
            if (!GameEnvironment.SlotState.IsFreespins || (GameEnvironment.SlotState.IsGiftFreeSpins && current.FreeSpins.Count == current.GiftFreeSpins))
            {
                base.AddBalance(current, previous);
                return;
            }

            _swordIndicatorComponent.Blink(current);
        }

        /// <summary>
        /// Lets the end popup credit its multiplied total through the protected AddBalance
        /// overload.
        /// </summary>
        internal void AddBalanceManually(double amount)
        {
            AddBalance(amount);
        }
    }
}
