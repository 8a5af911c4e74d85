/*
 * Handles incoming deeplinks once the controller starts, turning each coupon or open-gifts link
 * into a DeeplinkResult for whoever awaits the controller. OnStart hands ProcessDeeplink to the
 * deeplinking service as a callback, and it dispatches each link by its runtime type. Both
 * handlers first run a forced connect command for non-guest sessions. The coupon path runs the
 * coupon collection flow. The gifts path checks a ready flag, then loads supported gifts with
 * recoverable errors turned into null, and shows a popup when none are found.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Arena
{
    public class DeeplinkingController : ControllerWithResultBase<DeeplinkResult>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DeeplinkingController));

        private readonly SlotsGame _game;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IGiftApi _giftApi;
        private readonly ExecutionStrategies _executionStrategies;

        public DeeplinkingController(SlotsGame game,
            DeeplinkingService deeplinkingService,
            CommandFactory commandFactory,
            GameSession gameSession,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IGiftApi giftApi,
            ExecutionStrategies executionStrategies)
        {
            _game = game;
            _deeplinkingService = deeplinkingService;
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _giftApi = giftApi;
            _executionStrategies = executionStrategies;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// The finally block completes the controller with DeeplinkResult.Default even when
        /// ProcessLinks throws, so anyone awaiting the controller still gets a result.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                await _deeplinkingService.ProcessLinks(ProcessDeeplink, _gameSession.LoginMode);
            }
            finally
            {
                Complete(DeeplinkResult.Default);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private Task<bool> ProcessDeeplink(DeeplinkBase deeplink)
        {
            // Once the stop token is cancelled, each remaining link is skipped and reported to the
            // service as false instead of being handled.
            if (StopToken.IsCancellationRequested)
            {
                return Task.FromResult(false);
            }

            if (deeplink is CouponDeeplink)
            {
                return Process(deeplink as CouponDeeplink);
            }

            if (deeplink is OpenGiftsDeeplink)
            {
                return Process(deeplink as OpenGiftsDeeplink);
            }

            // Any deeplink type other than the two handled here throws, which fails the
            // ProcessLinks call in OnStart.
            throw new NotSupportedException();
        }

        private async Task<bool> Process(CouponDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Process coupon from deeplink");
            // For a non-guest session, a connect result of true ends handling right here, so the
            // coupon is not collected on this call.
            if (_gameSession.LoginMode != LoginMode.Guest)
            {
                var connectResult = await _commandFactory.Get<ConnectToFacebookCommand>()
                    .Execute(this, force: true);
                if (connectResult)
                {
                    return true;
                }
            }

            var result = await _commandFactory.Get<CollectCouponFlowCommand>()
                .Execute(this, deeplink.CouponToken);

            // Only a Success result sets CollectFreeSpins with the granted amount. Any other
            // outcome sets no result here, which leaves the Default that OnStart sets when link
            // processing ends.
            if (result.Result == CollectCouponCommand.Result.Success)
            {
                Complete(new DeeplinkResult
                {
                    Type = DeeplinkResultType.CollectFreeSpins, 
                    FreeSpinsAmount = result.FreeSpinsAmount
                });
            }
			
            return true;
        }

        private async Task<bool> Process(OpenGiftsDeeplink deeplink)
        {
            Log.Trace(LogCategory.Feature, "Open gift from deeplink");
            if (_gameSession.LoginMode != LoginMode.Guest)
            {
                var connectResult = await _commandFactory.Get<ConnectToFacebookCommand>()
                    .Execute(this, force: true);
                if (connectResult)
                {
                    return true;
                }
            }

            // When the session already marks a gift as ready, the result is set straight away and
            // the gift API is never called.
            if (_gameSession.UserInfo.IsLucyGiftReady)
            {
                Complete(new DeeplinkResult {Type = DeeplinkResultType.OpenGifts});
                return true;
            }
            
            // ConfigureAwait(false) lets the code after this await run off the original context,
            // which is why SwitchContext.To(_game) comes before the popup is shown.
            var gifts = await Exec.AsyncBlock(LoadGiftsUnsafe)
                .With(ExecuteOnRecoverableException)
                .Build()
                .ConfigureAwait(false);

            // A null array (a recoverable load failure) and an empty array are handled alike and
            // both fall through to the already-collected popup.
            if (gifts != null && gifts.Length > 0)
            {
                Complete(new DeeplinkResult {Type = DeeplinkResultType.OpenGifts});
                return true;
            }

            await SwitchContext.To(_game);
            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>(), ViewContext);
            Complete(DeeplinkResult.Default);
            return true;
        }

        private async Task<Coupon[]> LoadGiftsUnsafe()
        {
            Log.Trace(LogCategory.Feature | LogCategory.Api, "Loading gifts...");
            var couponData = await _giftApi.GetGifts().ConfigureAwait(false);
            // Only coupons that pass IsSupported are kept. For example, gifts with type ids 1, 4
            // and 3 reduce to the two with ids 1 and 3.
            return couponData.Data.Where(IsSupported).ToArray();
        }

        private static bool IsSupported(Coupon coupon)
        {
            // Exactly three type ids are accepted, and the order of the checks does not change the
            // outcome.
            return coupon.giftTypeId == 1
                   || coupon.giftTypeId == 3
                   || coupon.giftTypeId == 2;
        }

        private Task<Coupon[]> ExecuteOnRecoverableException(Func<Task<Coupon[]>> func)
        {
            // A null Coupon[] is passed as the fallback value, so the caller receives null rather
            // than an exception when the error is recoverable.
            return _executionStrategies.ReturnOnRecoverableException(func, (Coupon[]) null);
        }
    }

    public class DeeplinkResult
    {
        /// <summary>
        /// A single shared instance with Type None and FreeSpinsAmount left at zero.
        /// </summary>
        public static readonly DeeplinkResult Default = new DeeplinkResult {Type = DeeplinkResultType.None};
        
        public DeeplinkResultType Type;
        /// <summary>
        /// Set only together with DeeplinkResultType.CollectFreeSpins. For every other type it
        /// stays zero.
        /// </summary>
        public int FreeSpinsAmount;
    }
}
