/*
 * Shows a welcome popup after login and animates the balance up by the welcome bonus. The
 * displayed balance is first lowered by the bonus, and the popup gets a callback that animates it
 * back to the full session balance. When the TRS service is enabled, the registration state and
 * session type can change the bonus shown and the view variant. The popup instance is created once
 * and reused by later runs. Only after the popup's show task completes is the screen marked as
 * seen and the TRS service notified.
 */
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Login;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial.Model.Analytics;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using Evtero.Ext;
using BRITEVEX.Arena.Login.UI.WelcomeScreenBonus;
using ViewContext = SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Arena.Arena
{
    public class HandleWelcomeScreenCommand : CommandBase
    {
        private readonly GameSession _gameSession;
        private readonly WelcomeScreenSettings _welcomeScreenSettings;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly LoyaltyService _loyaltyService;
        private readonly GamerSettings _gamerSettings;
        private readonly UIFactory _uiFactory;
        private readonly TrsService _trsService;
        private WelcomeScreen _welcomeScreen;

        public HandleWelcomeScreenCommand(GameSession gameSession, WelcomeScreenSettings welcomeScreenSettings, 
            BalanceUpdater balanceUpdater, LoyaltyService loyaltyService, 
            GamerSettings gamerSettings, UIFactory uiFactory, TrsService trsService)
        {
            _gameSession = gameSession;
            _welcomeScreenSettings = welcomeScreenSettings;
            _balanceUpdater = balanceUpdater;
            _loyaltyService = loyaltyService;
            _gamerSettings = gamerSettings;
            _uiFactory = uiFactory;
            _trsService = trsService;
        }

        public virtual Task Execute(ArenaNavigationSource source, ControllerBase controller)
        {
			// Only a login navigation with the setting on shows the popup; every other case
			// returns a completed task, so callers can always await the result.
			if (_welcomeScreenSettings.WelcomeScreenShouldBeShown && source == ArenaNavigationSource.Login)
                return ShowWelcomeScreen(controller);
	        return TaskUtils.CompletedTask;
        }

        protected async Task ShowWelcomeScreen(ControllerBase controller)
        {
            // The screen is created lazily and cached, so later runs reuse the same instance and
            // overwrite its bonus, view and callback.
            _welcomeScreen = _welcomeScreen ?? _uiFactory.CreateAndInitialize<WelcomeScreen>();
    
            // This is set first so that PrepareWelcomeScreenWithTotalRewards can overwrite it with
            // the larger welcome-plus-status amount.
            _welcomeScreen.SetBonusAmount(_gameSession.WelcomeBonus);
            
            PrepareWelcomeScreenWithTotalRewards();

            // The full balance is captured before the drop so the callback restores the real
            // total. For example, a balance of 1000 with a bonus of 200 displays 800 first, then
            // animates back to 1000.
            double balance = _gameSession.Balance;
            _balanceUpdater.UpdateBalance(_gameSession.Balance - _gameSession.WelcomeBonus, 10);

            // The lambda reads BalanceAnimDuration when the screen invokes it, not when it is
            // assigned.
            _welcomeScreen.RunUpdateBalance = () => _balanceUpdater.UpdateBalance(balance, _welcomeScreen.BalanceAnimDuration);

            // If showing the popup throws, the seen flag and the TRS notification below are
            // skipped.
            await controller.ShowPopup(_welcomeScreen, null, new ViewContext.NullShowingBeahaviour());

            _gamerSettings.HasSeenWelcomeScreen.Value = true;
            _trsService.NotifyAboutWelcomePopup();
        }

        private void PrepareWelcomeScreenWithTotalRewards()
        {
            if (!_trsService.Enabled)
                return;

            // Both checks compare the same RegistrationState string against different literals, so
            // at most one branch runs.
            if (_gameSession.RegistrationState == "NEW_RENVATRA_USER" && _gameSession.SessionType == GameSession.EntryType.RENVATRA)
            {
                // Only the displayed amount includes StatusBonus; the balance drop above
                // subtracted WelcomeBonus alone.
                _welcomeScreen.SetBonusAmount(_gameSession.WelcomeBonus + _gameSession.StatusBonus);
                _welcomeScreen.ApplyTelraniaUserView(_loyaltyService.SocialStatus);
                _welcomeScreen.SetShowCommand("ShowHasTRAccountCoins");
            }

            if (_gameSession.RegistrationState == "NEW_TELRANIA_USER" && _gameSession.SessionType == GameSession.EntryType.RENVATRA)
            {
                _welcomeScreen.ApplyNewUserView();
                _welcomeScreen.SetShowCommand("ShowNewUserCoins");
            }
        }
    }
}
