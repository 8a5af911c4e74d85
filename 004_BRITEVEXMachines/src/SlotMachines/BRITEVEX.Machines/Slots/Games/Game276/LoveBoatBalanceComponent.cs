/*
 * Game 276's balance component skips the per-spin win credit while free spins are active. Outside
 * free spins, the base behavior adds the spin's win when the Stop state is entered.
 */
#region using directives

using BRITEVEX.Machines.Models;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatBalanceComponent : BalanceComponent
    {
        #region Constructors

        public LoveBoatBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
            : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
        }

        #endregion

        #region Methods

        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only the Stop-state credit is skipped; wins arriving as WinAmountEvent still reach
            // ProcessWinAmountEvent.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            base.AddBalance(current, previous);
        }

        #endregion
    }
}
