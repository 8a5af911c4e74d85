/*
 * Credits spin winnings to the player's balance unless the emerald symbol is visible on the reels.
 * When that symbol is visible, the automatic credit on spin is skipped. The win is then credited
 * later, either by running the action from BuildAddBalanceAction or by calling AddBalanceManually.
 */
using System.Linq;
using Autofac;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game289 {
    class EnchantedOzBalanceComponent : BalanceComponent {
        public EnchantedOzBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : 
			base(gameSession, betManager, uiFactory, loadingOverlayFactory) {
        }

        public void AddBalanceManually(double amount) {
            AddBalance(amount);
        }

        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous) {
            // The emerald index comes from EnchantedOzUtils for this component, and any reel in
            // ViewReels containing it suppresses the credit. The previous response is ignored.
            if (!current.ViewReels.Any(r => r.Contains(EnchantedOzUtils.GetEmeraldIndex(this)))) {
                AddBalance(current.WinAmount);
            }
        }

        public AbstractIntervalAction BuildAddBalanceAction(SpinResponseEx response) {
            // The credit is deferred until the action runs, and it uses the WinAmount of the
            // response captured here.
            return new FuncAction(() => AddBalance(response.WinAmount), true);
        }
    }
}
