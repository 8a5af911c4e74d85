/*
 * Shows the player's coin balance on the top panel and animates it toward GameSession.Balance
 * whenever BalanceUpdater reports a change. The last value shown is kept in _lastViewedBalance. It
 * is restored from GamerSettings at initialization and saved back on stop, so the next start can
 * animate from what the player last saw.
 */
using Evtero.Ext.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class TopPanelBalanceController : ControllerBase
    {
        private readonly FaceliftTopPanel _panel;
        private readonly GameSession _gameSession;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly GamerSettings _gamerSettings;

        private ProgressAnimator _balanceAnimator;
        private double _lastViewedBalance;

        public TopPanelBalanceController(FaceliftTopPanel panel, GameSession gameSession, BalanceUpdater balanceUpdater,
            GamerSettings gamerSettings)
        {
            _panel = panel;
            _gameSession = gameSession;
            _balanceUpdater = balanceUpdater;
            _gamerSettings = gamerSettings;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            // Example: LastKnownBalance 1000 with a session balance of 1000.004 starts at the
            // session value, while a session balance of 1500 starts at 1000 and animates up in
            // OnStart. A stored 0 starts the display at 0.
            _lastViewedBalance = _gamerSettings.LastKnownBalance > 0 &&
                                 (_gameSession.Balance - _gamerSettings.LastKnownBalance).IsInsignificant(.01)
                ? _gameSession.Balance
                : _gamerSettings.LastKnownBalance;
            // Each animation frame records the value shown, so a stop during an animation saves
            // the intermediate number.
            _balanceAnimator = new ProgressAnimator(_panel.FramePulse, _lastViewedBalance,
                v =>
                {
                    _lastViewedBalance = v;
                    _panel.SetBalance(v);
                });
        }

        protected override void OnStart()
        {
            _balanceUpdater.BalanceChanged += OnBalanceChanged;

            _panel.SetBalance(_lastViewedBalance);
            // Differences within the 0.01 tolerance skip the catch-up animation.
            if (!(_gameSession.Balance - _lastViewedBalance).IsInsignificant(.01))
            {
                OnBalanceChanged(_balanceUpdater.Duration);
            }
        }

        protected override void OnStop()
        {
            _balanceUpdater.BalanceChanged -= OnBalanceChanged;
            _gamerSettings.LastKnownBalance = _lastViewedBalance;
        }

        protected override void OnDispose()
        {
            _balanceAnimator?.Dispose();
        }

        private void OnBalanceChanged(int duration)
        {
            _balanceAnimator.Animate(_gameSession.Balance, duration);
        }
    }
}
