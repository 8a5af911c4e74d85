/*
 * Collects coupon tokens and shows a coin popup when it does. On start it collects the token that
 * the service hands out once per instance, then listens for live coupon events until stopped.
 * Collect() has the service walk its stored tokens, calling CollectWithPopup for each one; a token
 * stays stored unless that call returns true. The controller's StopToken ends that walk, and
 * IsControllerAlive is checked after each await because the controller may stop while a popup is
 * open.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.View;

namespace BRITEVEX.Shared.Notifications.Controller
{
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    public class PushWithCouponController : ControllerBase
    {
        private const string GalmeriaAction = "GALMERIA";

        private readonly PushWithCouponService _pushWithCouponService;
        private readonly CommandFactory _commandFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly RenvatraAnalytics _analytics;

        public PushWithCouponController(PushWithCouponService pushWithCouponService,
            CommandFactory commandFactory,
            IOverlayFactory overlayFactory,
            UIFactory uiFactory, 
            RenvatraAnalytics analytics)
        {
            _pushWithCouponService = pushWithCouponService;
            _commandFactory = commandFactory;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _analytics = analytics;
        }

        public override Boolean HasFastInitialization
        {
            get { return true; }
        }

        public Task Collect()
        {
            // StopToken is checked by the service after each token, so the walk ends soon after
            // the controller stops.
            return _pushWithCouponService.HandleTokens(CollectWithPopup, StopToken);
        }

        public async Task<Boolean> CollectWithPopup(String token)
        {
            // The popup is awaited before the coupon command runs, so the command only starts
            // after the popup has finished.
            await this.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, CreateCoinPopup);
            // Returning false here keeps the token stored for a later Collect() call.
            if (!IsControllerAlive)
            {
                return false;
            }
            await Collect(token);
            // The service treats this value as "collected", so a token is removed whenever the
            // controller is still alive after the command, whatever the command returned.
            return IsControllerAlive;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // GetToken returns null after its first call on the same service, so a second start
            // doesn't collect this token again.
            var token = _pushWithCouponService.GetToken();
            if (!String.IsNullOrEmpty(token))
            {
                CouponReceived(token);
            }
            // The subscription is made after the initial token check and removed in OnStop, so
            // coupon events are only handled while the controller is started.
            _pushWithCouponService.CouponReceived += OnCouponReceived;
        }

        protected override void OnStop()
        {
            _pushWithCouponService.CouponReceived -= OnCouponReceived;
        }

        protected override void OnDispose()
        {
        }

        private void OnCouponReceived(String token)
        {
            CouponReceived(token);
        }

        /// <summary>
        /// async void means no caller awaits this collection. The app-open reason is logged before
        /// the command runs.
        /// </summary>
        private async void CouponReceived(String token)
        {
            _analytics.LogEvent(() => new AppOpenReasonEvent(GalmeriaAction));
            await Collect(token);
        }

        private Task<CollectCouponCommand.CollectCouponResult> Collect(String token)
        {
            return _commandFactory.Get<CollectCouponCommand>().Execute(this, token);
        }

        private Popup<Evtero.Unit> CreateCoinPopup()
        {
            return _uiFactory.CreateAndInitialize<CoinsCollectedPopup>().AsAreWaitingForYou();
        }
    }
}
