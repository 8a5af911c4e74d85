/*
 * Handles the OpenDetails choice from the registration reminder popup. It shows a details popup
 * over a loading overlay and, only if the user completes it, runs the base class's social network
 * login. A successful login is bubbled up the controller tree as a LoginEvent and tracked in
 * analytics.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Server.Services.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.RegistrationReminders.Views;
using Evtero;

namespace BRITEVEX.Shared.RegistrationReminders.Handlers
{
    public class OpenDetailsRegistrationInfoPopupHandler : SocialNetworkRegistrationInfoPopupHandler
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Supplies the builder that creates and initializes the details popup.
        /// </summary>
        private readonly UIFactory _uiFactory;

        public OpenDetailsRegistrationInfoPopupHandler(IOverlayFactory loadingOverlayFactory, RenvatraAnalytics analytics, GameSession gameSession,
                                                       ControllerFactory controllerFactory, UIFactory uiFactory)
            : base(loadingOverlayFactory, analytics, gameSession, controllerFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _analytics = analytics;
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Login tracking path handed to the base class; the same string is also tracked after a
        /// successful login here.
        /// </summary>
        protected override string SocialNetwortLoginTrackMessage
        {
            get { return "/fconnect/from-reminder-info-details/"; }
        }

        protected override bool CanHandle(RegistrationInfoPopupResult result)
        {
            // Limits this handler to OpenDetails results, so other popup results are left to other
            // handlers.
            return result.Equals(RegistrationInfoPopupResult.OpenDetails);
        }

        protected override async Task TryHandleInternal(RegistrationInfoPopupResult result, ControllerBase controller)
        {
            // The popup builder is passed as a method group, so the popup is only created inside
            // CreateAndShowPopup, which also receives the loading overlay factory.
            var detailsResult = await controller.CreateAndShowPopup(_loadingOverlayFactory, _uiFactory.CreateAndInitialize<RegistrationInfoDetailsPopup>);
            // If the details popup is closed without completing, the handler ends without
            // attempting a login.
            if (detailsResult.IsCompleted)
            {
                var userInfo = await LoginToSocialNetwork(controller);
                // A null user info means the login gave no user, so no event is raised and nothing
                // is tracked.
                if (userInfo != null)
                {
                    controller.DispatchBubblingEvent(new LoginEvent(userInfo));
                    _analytics.TrackUI("/fconnect/from-reminder-info-details/");
                }
            }
        }
    }
}
