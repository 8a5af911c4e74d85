/*
 * Credits a spin's win to the balance only when the response's view reels contain no icon above
 * LastOrdinaryIconIndex; otherwise nothing is added for that response.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieBalanceComponent : BalanceComponent
    {
        public MagicTrixieBalanceComponent(
            BRITEVEX.Shared.Common.Model.GameSession gameSession,
            BetManager betManager,
            BRITEVEX.Shared.UIFactory uiFactory,
            BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory loadingOverlayFactory)
            : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
        }

        /// <summary>
        /// The previous response is ignored. Example: a single 17 anywhere on the reels suppresses
        /// the credit.
        /// </summary>
        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!current.ViewReels.Any(reel => reel.Any(icon => icon > MagicTrixieConstants.LastOrdinaryIconIndex)))
            {
                AddBalance(current.WinAmount);
            }
        }
    }
}
