/*
 * Changes balance bookkeeping for respins. Experience is added only for non-respin responses. The
 * bet is subtracted for a non-respin, or for a respin that has no previous response and no
 * excluded reels.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304 {
    using System.Linq;
    using Common.Respin;
    using Machines.Networking.Model;
    using Components;
    using Shared;
    using Shared.Common.Model;
    using Shared.Common.Views.Overlays;

    class SecretUnicornRespinBalanceComponent : BalanceComponent {
        public SecretUnicornRespinBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base(gameSession, betManager, uiFactory, loadingOverlayFactory) {
        }

        protected override void AddExperience(SpinResponseEx current, SpinResponseEx previous) {
            if (!current.IsRespin()) {
                base.AddExperience(current, previous);
            }
        }

        protected override void SubstractBet(SpinResponseEx current, SpinResponseEx previous) {
            // A respin that follows a previous response never charges the bet; excluded reels are
            // computed from the slot's column and row counts.
            if (!current.IsRespin() || (previous == null && !current.GetExcludedReels(Params.SlotColumns, Params.SlotRows).Any())) {
                base.SubstractBet(current, previous);
            }
        }
    }
}
