/*
 * Base for popup handlers that log the user into a social network. LoginToSocialNetwork opens a
 * SocialNetworkLoginController as a child behind the loading overlay and seeds it with account
 * info from the session and the source "reminder". TrackResult reports the subclass's tracking
 * path, but only for results the subclass can handle.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Login;

namespace BRITEVEX.Shared.RegistrationReminders.Handlers
{
    public abstract class SocialNetworkRegistrationInfoPopupHandler : BaseRegistrationInfoPopupHandler, ISocialNetworkLoginTracker
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;

        protected SocialNetworkRegistrationInfoPopupHandler(IOverlayFactory loadingOverlayFactory, RenvatraAnalytics analytics, GameSession gameSession, ControllerFactory controllerFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _analytics = analytics;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
        }

        public void TrackResult(RegistrationInfoPopupResult result)
        {
            // Results that this handler cannot handle are not tracked.
            if (!CanHandle(result))
            {
                return;
            }

            _analytics.TrackUI(SocialNetwortLoginTrackMessage);
        }

        protected async Task<SocialNetworkUserInfo> LoginToSocialNetwork(ControllerBase rootController)
        {
            var result = await rootController.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(this._controllerFactory,
                this._loadingOverlayFactory,
                c =>
                {
                    // Account info is built from the session's current values when the controller
                    // is created.
                    c.StandaloneAccountInfo = new AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                    c.Source = "reminder";
                });
            // A login that did not complete gives null, which callers must check before using the
            // info.
            return result.IsCompleted ? result.Result : null;
        }

        /// <summary>
        /// Each subclass supplies the analytics path that TrackResult reports.
        /// </summary>
        protected abstract string SocialNetwortLoginTrackMessage { get; }
    }
}
