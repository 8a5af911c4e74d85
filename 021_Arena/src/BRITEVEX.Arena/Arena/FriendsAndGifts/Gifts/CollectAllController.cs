/*
 * Collects every gift in a list and completes with the server's CollectAllModel, or with null. On
 * start, if the gifts exceed what is left of the daily allowance, a limit popup is shown first;
 * cancelling it, or having nothing left, ends the flow with null. Otherwise the view context is
 * locked, an overlay is shown, and the collect request is wrapped in layered strategies. These
 * retry when there is no internet, handle the limit-exceeded, already-collected and maintenance
 * server errors, and offer a generic retry popup. On success, matching gifts are marked collected,
 * their senders are logged and a summary popup is shown before completing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EventStreaming;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Arena.LeaderBoard;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
    public class CollectAllController : BRITEVEX.Shared.UIControllerWithResultBase<CollectAllModel>, ICommandFactoryAware
    {
        static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CollectAll");

        private readonly GiftManager         _giftManager;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly ICommandFactory     _commandFactory;
        private readonly IEventStreaming     _es;

        /// <summary>
        /// Both public fields are read without null checks in OnStart and CollectAll, so the caller
        /// must assign them before the controller starts.
        /// </summary>
        public IReadOnlyCollection<GiftListItemModel> GiftsModel;
        public CollectData                            CollectData;

        public CollectAllController(UIFactory uiFactory, IOverlayFactory overlayFactory, GiftManager giftManager,
            ExecutionStrategies executionStrategies, ICommandFactory commandFactory, EventStreaming.IEventStreaming es)
            : base(uiFactory, overlayFactory)
        {
            _giftManager = giftManager;
            _executionStrategies = executionStrategies;
            _commandFactory = commandFactory;
            _es = es;
        }

        /// <summary>
        /// True when there are more gifts than remaining allowance: with a limit of 10 and 7
        /// collected, 3 are left, so 4 gifts reach the limit and 3 do not.
        /// </summary>
        private bool IsReachedLimit => GiftsModel.Count > CollectData.CollectLimit - CollectData.TodayCollected;
        /// <summary>
        /// Can be zero or negative once today's count meets the limit; OnStart and
        /// CreateCollectLimitPopup treat any value of zero or less as nothing left.
        /// </summary>
        private long GiftsLeft      => CollectData.CollectLimit - CollectData.TodayCollected;

        public override bool HasFastInitialization => true;

        public ICommandFactory CommandFactory => _commandFactory;

        protected override void OnInitialize()
        {
        }

        #region ControllerBase implementation

        /// <summary>
        /// Goes straight to collection, or only after the user accepts the limit popup while some
        /// allowance remains; GiftsModel is not trimmed to the remaining count here.
        /// </summary>
        protected override async void OnStart()
        {
            if (IsReachedLimit) {
                var result = await this.CreateAndShowPopup(_overlayFactory, () => CreateCollectLimitPopup());

                // Ends without a request if the user cancelled the popup or no allowance is left.
                if (result.IsCancelled || GiftsLeft <= 0)
                {
                    Complete(null);
                    return;
                }
            }

            await CollectAll();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        #endregion

        async Task CollectAll()
        {
            CollectAllModel response;

            using (var lockedContext = await ViewContext.Lock()) {
                using (_overlayFactory.Show(lockedContext)) {
                    // Each With wraps the request in one more strategy, and each
                    // ExecuteOnException handler reacts only to an ApiResponseException whose
                    // error code matches its predicate.
                    response = await Exec.AsyncBlock(() => CollectAllRequest())
                        .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, null, StopToken))
                        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectAllModel>(func,
                            async () =>
                            {
                                await ShowCollectLimitPopup(lockedContext);
                                // After the limit popup, completes with an empty coupon array and
                                // zero rewards, so nothing is reported as collected.
                                Complete(new CollectAllModel(new CouponData<Coupon[]>(new Coupon[0], null), 0));
                            },
                            ex => ServerErrorRegistry.IsCouponCollectLimitExceeded(ex.ErrorCode)))
                        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectAllModel>(func,
                            async () =>
                            {
                                await ShowAlreadyCollectedPopup(lockedContext);
                                // The server reports these coupons as already taken, so every gift
                                // is marked collected locally and all their raw coupons are
                                // returned, keeping callers in step with the server.
                                foreach (var gift in GiftsModel)
                                    gift.CollectedState = FriendGiftCollectState.Collected;
                                Complete(new CollectAllModel(new CouponData<Coupon[]>(GiftsModel.Select(g => g.RawCoupon).ToArray(), null), 0));
                            },
                            ex => ServerErrorRegistry.IsCouponAlreadyCollectedError(ex.ErrorCode)))
                        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectAllModel>(func,
                            () => ShowMaintanancePopup(lockedContext),
                            ex => ServerErrorRegistry.IsCouponServerUnderMaintenance(ex.ErrorCode)))
                        .With(func => _executionStrategies.RetryWithPopupOn<CollectAllModel, ApiResponseException>(func, lockedContext,
                            () => GenericErrorPopup(), null, StopToken))
                        .Build();
                }
            }

            // Any null response ends the controller with a null result and logs a warning, and no
            // gift state changes.
            if (response == null) {
                Complete(null);
                Log.Warn(LogCategory.Feature, "Failed to collect all gifts");
                return;
            }

            // Inner join on couponId: only gifts whose coupon appears in the response are
            // selected. For example, 5 gifts and 3 returned coupons mark 3 as collected, while
            // gifts absent from the response keep their state.
            var news = GiftsModel.Join(response.Coupons.Data,
                g => g.RawCoupon.couponId,
                coupon => coupon.couponId,
                (g, coupon) => g);

            // Builds a comma-separated list of sender names for the log line, leaving a trailing
            // comma.
            var sb = new StringBuilder();
            foreach (var gift in news) {
                gift.CollectedState = FriendGiftCollectState.Collected;
                sb.Append(gift.SenderName);
                sb.Append(",");
            }
            Log.Info(LogCategory.Feature, $"All gifts: {sb} are collected");

            // The summary popup is shown only if its remote creation completed; the response is
            // returned either way.
            var collectedPopup = await this.CreateRemote(() => CreateCollectAllPopup(response));
            if (collectedPopup.IsCompleted)
                await this.ShowPopup(collectedPopup.Result);

            Complete(response);
        }

        async Task<CollectAllModel> CollectAllRequest()
        {
            var response = await _giftManager.CollectAllGifts();

            return response;
        }

        private CollectAllPopup CreateCollectAllPopup(CollectAllModel response)
        {
            // The popup receives the number of returned coupons and the collected rewards.
            return _uiFactory.CreateAndInitialize<CollectAllPopup>()
                .With(response.Coupons.Data.Length, response.CollectedRewards);
        }

        private Popup<Unit> GenericErrorPopup()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                .WithText(new PopupTextDescriptor(AppResources.Popups_title_OopsEMark,
                    AppResources.Popups_message_AnErrorOccured,
                    AppResources.Popups_line_TryAgain_upper));
        }

        private Task ShowMaintanancePopup(IViewContext viewContext)
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>()
                .WithText(AppResources.Popups_message_WeAreWorking), viewContext);
        }

        Task ShowCollectLimitPopup(IViewContext viewContext)
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<CollectLimitPopup>().CollectLimit(), viewContext);
        }

        Task ShowAlreadyCollectedPopup(IViewContext viewContext)
        {
            return this.CreateAndShowPopup(() => CreateAlreadyCollectedPopup(), viewContext);
        }

        /// <summary>
        /// Picks the plain limit popup when nothing is left; otherwise it uses the variant that
        /// shows the remaining count, such as 3 when 7 of 10 are already collected.
        /// </summary>
        CollectLimitPopup CreateCollectLimitPopup()
        {
            var popup = _uiFactory.CreateAndInitialize<CollectLimitPopup>();

            if (GiftsLeft <= 0)
                return popup.CollectLimit();

            return popup.CollectAllLimit(GiftsLeft);
        }

        Popup<Unit> CreateAlreadyCollectedPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>().AsCoupons();
        }
    }
}
