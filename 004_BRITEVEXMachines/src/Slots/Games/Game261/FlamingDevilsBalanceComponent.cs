/*
 * Balance component for one game that keeps its base's free-spin exclusion. Instead, when the
 * bonus state is entered during free spins, it credits that response's win straight to the session
 * balance.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game261
{
    class FlamingDevilsBalanceComponent: IgnoreFreespinsBalanceComponent
    {
        private readonly GameSession _gameSession;

        public FlamingDevilsBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
            _gameSession = gameSession;
        }

        #region OVERRIDE METHODS

        protected override void OnStart()
        {
            base.OnStart();
            // The handler is added on start and removed on stop, so a stop and restart does not
            // leave two handlers attached.
            StateMachine.Bonus.ParamedEntered += BonusOnEntered;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.Bonus.ParamedEntered -= BonusOnEntered;
        }

        private void BonusOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (GameEnvironment.SlotState.IsFreespins)
                _gameSession.Balance += current.WinAmount;
        }

        #endregion
    }
}
