/*
 * Changes balance handling for Soaring Spins respins. Experience is added only for responses that
 * are not respins. The bet is taken for normal spins, and also for a respin that has no previous
 * response and no reels kept from restored icons.
 */
#region using

using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsRespinBalanceComponent : BalanceComponent
    {
        public SoaringSpinsRespinBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        { }

        protected override void AddExperience(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!RespinUtils.IsRespin(current))
            {
                base.AddExperience(current, previous);
            }
        }

        protected override void SubstractBet(SpinResponseEx current, SpinResponseEx previous)
        {
            // The && binds tighter than the ||, so the test reads: not a respin, or (no previous
            // response and no excluded reels).
            if (!RespinUtils.IsRespin(current) || previous == null && !SoaringSpinsUtils.GetExcludedReels(current, Params.SlotColumns).Any())
            {
                base.SubstractBet(current, previous);
            }
        }
    }
}
