/*
 * Runs a flow that converts a standalone account through a social-network login. It loads the
 * assets the info popup needs under a blocking overlay, shows that popup and may show a details
 * popup. It then opens a login controller seeded with the current session's account info. It
 * returns true only when that controller completes with non-null user info. In that case every
 * registered tracker records the popup choice, and a login event bubbles up from the calling
 * controller. Missing assets, cancellation or a declined details popup all return false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;

namespace BRITEVEX.Shared
{
    /// <summary>
    /// Command intended to collect coupon token in context of standalone application
    /// with facebook account conversion if needed.
    /// </summary>
    public class ConnectToFacebookCommand : CommandBase
    {
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Despite its name, this is the factory used to create the login controller.
        /// </summary>
        private readonly ControllerFactory _controllerContext;
        private readonly CommandFactory _commandFactory;
        private readonly IEnumerable<ISocialNetworkLoginTracker> _trackers;

        public ConnectToFacebookCommand(IOverlayFactory overlayFactory, UIFactory uiFactory, GameSession gameSession, RenvatraAnalytics analytics,
            ControllerFactory controllerContext, CommandFactory commandFactory, IEnumerable<ISocialNetworkLoginTracker> trackers)
        {
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _gameSession = gameSession;
            _analytics = analytics;
            _controllerContext = controllerContext;
            _commandFactory = commandFactory;
            _trackers = trackers;
        }

        /// <summary>
        /// Executes process that convert Standalone account to Facebook profile.
        /// </summary>
        public async Task<bool> Execute( ControllerBase controller, bool force = true )
        {
            CollectInStandaloneModePopup collectInStandaloneModePopup;
            // The overlay covers asset loading and popup construction and is removed before the
            // popup is shown; returning false inside the block still disposes it.
            using ( var overlay = _overlayFactory.Show( controller.ViewContext ) )
            {
                var hasAssets = await _commandFactory.Get<RequestPackageCommand>().For<CollectInStandaloneModePopup>().Execute( controller.StopToken, controller.ViewContext );
                if ( !hasAssets ) return false;

                collectInStandaloneModePopup = _uiFactory.CreateAndInitialize<CollectInStandaloneModePopup>();
            }

            // Tracked only after the popup was built, so runs that fail on missing assets record
            // no view.
            _analytics.TrackUI( "/lobby/connect-to-collect-coupon/" );

            // The popup is disposed on every exit path below, including each early return of
            // false.
            using ( collectInStandaloneModePopup )
            {
                var result = await controller.ViewContext.Show( collectInStandaloneModePopup, controller.StopToken );
                if ( result.IsCancelled ) return false;

                var canConnect = true;
                // The details choice needs its own asset package. If it cannot be loaded the flow
                // stops; otherwise it goes on only when the details popup completes rather than
                // being cancelled.
                if ( result.Result == RegistrationInfoPopupResult.OpenDetails )
                {
                    var canOpenGetCoins = await _commandFactory.Get<RequestPackageCommand>().For<RegistrationInfoDetailsPopup>().Execute( controller.StopToken, controller.ViewContext );
                    if ( canOpenGetCoins )
                    {
                        var confirmResult = await controller.CreateAndShowPopup( _overlayFactory, () => _uiFactory.CreateAndInitialize<RegistrationInfoDetailsPopup>() );
                        canConnect = confirmResult.IsCompleted;
                    }
                    else
                    {
                        canConnect = false;
                    }
                }

                if ( !canConnect ) return false;

                // The popup's choice is passed on so the trackers can record which option led to
                // the login.
                return await ConnectToFacebook( controller, result.Result );
            }
        }

        private async Task<bool> ConnectToFacebook( ControllerBase controller, RegistrationInfoPopupResult infoResult )
        {
            // The configuration callback gives the login controller the current session and user
            // info as the standalone account, and tags the source as coupons.
            var connectToFacebookResult = await controller.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>( _controllerContext, _overlayFactory, c =>
            {
                c.StandaloneAccountInfo = new AccountInfo( _gameSession.Session, _gameSession.UserInfo );
                c.Source = "coupons";
            } );

            // A completed login with no user info counts as a failure, so the trackers and the
            // login event are skipped.
            if ( !connectToFacebookResult.IsCompleted || connectToFacebookResult.Result == null ) return false;

            foreach ( var tracker in _trackers )
            {
                tracker.TrackResult( infoResult );
            }

            controller.DispatchBubblingEvent( new Navigation.Events.LoginEvent( connectToFacebookResult.Result ) );
            return true;
        }
    }
}
