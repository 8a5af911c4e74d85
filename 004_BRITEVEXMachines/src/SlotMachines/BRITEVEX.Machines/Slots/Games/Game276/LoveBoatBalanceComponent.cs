#region using directives

using BRITEVEX.Machines.Models;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
// using BRITEVEX.Machines.Slots.Machines.Common; (another version's namespace, nothing taken from it; not declared: BRITEVEX.Machines.Slots.Machines would capture `Machines` in the machines' code)
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
// using BRITEVEX.Shared.Input; (another version's namespace, nothing taken from it; not declared: BRITEVEX.Shared.Input would capture `Input` in BRITEVEX.Shared code)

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
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            base.AddBalance(current, previous);
        }

        #endregion
    }
}
