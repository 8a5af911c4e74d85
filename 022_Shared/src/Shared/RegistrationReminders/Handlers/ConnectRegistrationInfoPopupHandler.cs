/*
 * Handles the Connect popup result. It runs the social network login from the base class and, when
 * the login yields user info, bubbles a LoginEvent up from the controller and tracks a UI
 * analytics path.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Navigation.Events;

namespace BRITEVEX.Shared.RegistrationReminders.Handlers
{
    public class ConnectRegistrationInfoPopupHandler : SocialNetworkRegistrationInfoPopupHandler
    {
        private readonly RenvatraAnalytics _analytics;

        public ConnectRegistrationInfoPopupHandler(IOverlayFactory loadingOverlayFactory, RenvatraAnalytics analytics,
            GameSession gameSession, ControllerFactory controllerFactory)
            : base(loadingOverlayFactory, analytics, gameSession, controllerFactory)
        {
            // The same analytics instance is kept here because the base class holds its copy in a
            // private field.
            _analytics = analytics;
        }

        /// <summary>
        /// The base class's TrackResult reports this path. It differs from the path tracked after a
        /// login that succeeds.
        /// </summary>
        protected override string SocialNetwortLoginTrackMessage
        {
            get
            {
                return "/fconnect/from-collect-coupon/";
            }
        }

        protected override bool CanHandle(RegistrationInfoPopupResult result)
        {
            // Any other popup result is left to other handlers.
            return result.Equals(RegistrationInfoPopupResult.Connect);
        }

        protected override async Task TryHandleInternal(RegistrationInfoPopupResult result,
            ControllerBase controller)
        {
            SocialNetworkUserInfo info = await LoginToSocialNetwork(controller);
            // A null result means the login controller did not complete, so nothing is dispatched
            // or tracked.
            if (info != null)
            {
                controller.DispatchBubblingEvent(new LoginEvent(info));
                _analytics.TrackUI("/fconnect/from-reminder/");
            }
        }
    }
}
