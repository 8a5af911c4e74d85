/*
 * Builds and tears down the lobby's promotional banners: one sticky banner, which holds an
 * optional featured game and the group 0 posters, and up to four arena banners, one for each of
 * groups 1 to 4. OnStart subscribes to the poster provider's update event and to three event bus
 * events. Each of them calls StartMessagesUpdate, which ends up in the RunUpdate and FinishUpdate
 * overrides. RunUpdate always removes the existing banners before rebuilding each enabled kind.
 * Personal offer posters get a child controller, kept in a map by poster id until their posters
 * are disposed. Clicks and first impressions are reported through commands and analytics.
 */
namespace BRITEVEX.Arena.Arena.Banner
{
    using EventBus;
    using EventBus.Extensions;
    using BRITEVEX.AutofacExtensions.Factories;
    using Core.UI;
    using Core.Utils;
    using Evtero.Scene.V3;
    using BRITEVEX.Games.API.GameIcon;
    using BRITEVEX.Analytics;
    using BRITEVEX.Arena.Arena.Banner.View;
    using BRITEVEX.Arena.Arena.Events;
    using BRITEVEX.Contracts.Settings;
    using BRITEVEX.EventBusExtensions.Commands;
    using BRITEVEX.Games.API;
    using BRITEVEX.Games.API.Games;
    using BRITEVEX.Games.API.Model;
    using BRITEVEX.Games.API.View;
    using BRITEVEX.InApp.API.Analytics;
    using BRITEVEX.InApp.API.Common;
    using BRITEVEX.InApp.API.Interfaces;
    using BRITEVEX.InApp.API.Model;
    using Evtero.Scene.V2.Animations;
    using Evtero.Scene.V2.Animations.UiTween;
    using PaymentPageTemplate.API;
    using PaymentPageTemplate.API.Model;
    using BRITEVEX.PersonalOffers.API.Service;
    using BRITEVEX.Shared.InApp.Helpers;
    using BRITEVEX.Shared.InApp.Views.ArenaBanner;
    using BRITEVEX.Shared.UserMessages;
    using SYDENOR.Common.View;
    using SlotoFest.Segmentation.Abstractions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using BRITEVEX.PersonalOffers.API.Model;
    using SYDENOR.Common.Logging;
    using Evtero;
    using Evtero.Ext;
    using TaskUtils = Core.Utils.TaskUtils;
    using Evtero.Threading;
    using XLog;
    public class LobbyBannersController : UserMessagesControllerBase<Unit>
    {
        /// <summary>
        /// Caps the posters per banner. The sticky banner shares this cap with the featured game:
        /// with a featured game present, group 0 is asked for 5 - 1 = 4 posters.
        /// </summary>
        private const int MaxItemsInGroup = 5;
        /// <summary>
        /// Group 0 feeds only the sticky banner, and groups 1 to MaxBannersGroupsId feed the arena
        /// banners, so there are at most four arena banners.
        /// </summary>
        private const int MainBannersGroupId = 0;
        private const int MaxBannersGroupsId = 4;

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger(nameof(LobbyBannersController));

        private readonly IGamerSettings _gamerSettings;
        private readonly IGamesProvider _gamesProvider;
        private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
        private readonly UIFactory _uiFactory;
        private readonly LobbyBannerPostersProvider _bannerPostersProvider;
        /// <summary>
        /// Both flags are fixed at construction and decide which banner kinds RunUpdate rebuilds.
        /// </summary>
        private readonly bool _isStickyBannerEnabled;
        private readonly bool _isDynamicBannerEnabled;
        private readonly IGameIconFactory _iconFactory;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IControllerFactory _controllerFactory;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly ICommandFactory _commandFactory;

        public StickyBanner Banner;
        /// <summary>
        /// Set to null by RemoveArenaBanners and replaced by a new list at the start of
        /// UpdateArenaBanners, then filled by the per-group tasks.
        /// </summary>
        public List<ArenaBannerModel> ArenaBanners;
        /// <summary>
        /// Holds the featured game first, if there is one, followed by the group 0 posters that
        /// initialised, in load order.
        /// </summary>
        private LinkedList<PosterModel> _stickyBannerPosters;
        private GameIconViewModel _featureGameViewModel;
        private IDisposable _choosePromoVotingSubscription;
        private IDisposable _changingPersonalOfferSubscription;
        private IDisposable _xhuntPassPurchasesSubscription;
        /// <summary>
        /// Maps a poster id to the controller created for a personal offer poster. It stops a
        /// second controller being made for the same id, and entries leave it only in
        /// DeInitializePosterControl.
        /// </summary>
        private Dictionary<int, PersonalOfferPosterController> _poPostersControllersMap;

        /// <summary>
        /// The events start with empty handlers, so they can be invoked without a null check even
        /// when nobody subscribes.
        /// </summary>
        public event Action<GameIconViewModel> GameClicked = g => { };
        public event Action<GameModel> GameLongTap = g => { };
        public event Action LobbyBannersCleared = () => { };
        public event Action LobbyBannersUpdateComplete = () => { };

        public LobbyBannersController(
            Parameters parameters,
            RenvatraAnalytics renvatraAnalytics,
            IGamerSettings gamerSettings,
            IGamesProvider gamesProvider,
            IGameIconViewModelBuilder gameIconViewModelBuilder,
            IGameIconFactory iconFactory,
            UIFactory uiFactory,
            LobbyBannerPostersProvider bannerPostersProvider,
            InAppExpirationMonitor inAppExpirationMonitor,
            IEventBusSubscriber eventBusSubscriber,
            GenericCommandProxy commandProxy,
            IControllerFactory controllerFactory,
            IPersonalOffersService personalOffersService,
            IPaymentPageTemplateService paymentPageTemplateService,
            ICommandFactory commandFactory
        ) : base(renvatraAnalytics, inAppExpirationMonitor, commandProxy)
        {
            _isStickyBannerEnabled = parameters.IsStickyBannerEnabled;
            _isDynamicBannerEnabled = parameters.IsDynamicBannersEnabled;
            _gamerSettings = gamerSettings;
            _gamesProvider = gamesProvider;
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            _uiFactory = uiFactory;
            _bannerPostersProvider = bannerPostersProvider;
            _eventBusSubscriber = eventBusSubscriber;
            _iconFactory = iconFactory;
            _controllerFactory = controllerFactory;
            _personalOffersService = personalOffersService;
            _paymentPageTemplateService = paymentPageTemplateService;
            _commandFactory = commandFactory;
            _poPostersControllersMap = new Dictionary<int, PersonalOfferPosterController>();
        }

        /// <summary>
        /// Updates the free spins state of the featured game shown inside the banner
        /// </summary>
        /// <param name="game">Game which state changed</param>
        public void UpdateBannerState(GameIconViewModel game)
        {
            // Only the featured game's view model is tracked, so the free spins flag of any other
            // game is ignored. Nothing happens until TryAddFeaturedGame has built a featured game.
            if (_featureGameViewModel != null)
            {
                _featureGameViewModel.IsFreeSpinsMode = game.IsFreeSpinsMode;
            }
        }

        protected override async void OnStart()
        {
            base.OnStart();
            // All four subscriptions lead to the same full rebuild, and OnStop undoes each of
            // them.
            _bannerPostersProvider.BannersUpdated += OnUserMessagesUpdated;
            _choosePromoVotingSubscription = _eventBusSubscriber.SubscribeSimple("ChoosePromo", "ChoosePromoVoted", OnChooseYourPromoVoted);
            _changingPersonalOfferSubscription = _eventBusSubscriber.SubscribeSimple("PersonalOffers", "PersonalOfferChanged", OnActivePersonalOfferChanged);
            _xhuntPassPurchasesSubscription = _eventBusSubscriber.SubscribeSimple("BRITEVEX.XHunt", "PassPurchased", OnPassPurchased);
            // Builds the banners for the first time once the subscriptions are in place.
            await StartMessagesUpdate();
        }

        private async void OnPassPurchased()
        {
            await StartMessagesUpdate();
        }

        private async void OnActivePersonalOfferChanged()
        {
            await StartMessagesUpdate();
        }

        private async void OnChooseYourPromoVoted()
        {
            await StartMessagesUpdate();
        }

        protected virtual async void OnUserMessagesUpdated()
        {
            await StartMessagesUpdate();
        }

        /// <summary>
        /// Asynchrounously updates messages and update all banners
        /// </summary>
        protected override async Task RunUpdate()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "UpdateBanners invoked");
            // Both kinds are cleared before the flags are checked, so a disabled kind ends up with
            // no banner at all.
            RemoveArenaBanners();
            RemoveStickyBanner();
            if (_isStickyBannerEnabled)
            {
                // The sticky banner is built before the arena banners so that UpdateArenaBanners
                // can see its poster count when it applies the hiding rule.
                await UpdateStickyBanner();
            }

            if (_isDynamicBannerEnabled)
            {
                await UpdateArenaBanners();
            }
        }

        protected override void FinishUpdate()
        {
            // Runs as the closing step of the base update cycle and tells listeners that the
            // rebuild has finished.
            LobbyBannersUpdateComplete.Invoke();
        }

        private async Task UpdateStickyBanner()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "UpdateStickyBanner invoked");
            // A fresh list, so the featured game added next always takes the first position.
            _stickyBannerPosters = new LinkedList<PosterModel>();
            await TryAddFeaturedGame();
            // The controller is checked again after each await because it may have been stopped
            // while the call was pending.
            if (!IsControllerAlive)
            {
                return;
            }

            await SwitchContext.To(View.Game.GameThreadEnvironment);
            if (!IsControllerAlive)
            {
                return;
            }

            try
            {
                // The request shrinks by what is already in the list. For example, with a featured
                // game Count is 1, so up to 4 posters are requested and their indices start at 1.
                var loadedPosters = await GetPostersByGroupId(MainBannersGroupId, MaxItemsInGroup - _stickyBannerPosters.Count);
                var index = _stickyBannerPosters.Count;
                foreach (var poster in loadedPosters)
                {
                    // The index is assigned before initialisation, so a poster that is dropped
                    // leaves a gap in the indices of the posters that are kept.
                    poster.Index = index++;
                    // Plain posters always pass. A personal offer poster fails when its payment
                    // page is empty.
                    var isInitializeSuccess = await TryInitializePosterControl(poster);
                    if (isInitializeSuccess)
                    {
                        _stickyBannerPosters.AddLast(poster);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation stops the loop, and the posters added before it are kept.
                Log.Info(LogCategory.Feature | LogCategory.Api, "Downloading of banner images is cancelled");
            }

            // No StickyBanner view is created when nothing was collected, including the case where
            // the featured game is missing and no posters loaded.
            if (!IsControllerAlive || !_stickyBannerPosters.Any())
            {
                return;
            }

            // The StickyBanner view is created and initialised on a background thread under
            // StopToken, and the result is passed through DontReturnIf with a check for
            // cancellation.
            var loadingResult = await Core.Utils.TaskExtensions.DontReturnIf(
                AsyncOps.TryOnBackgroundThread(() => _uiFactory.CreateAndInitialize<StickyBanner>(), StopToken),
                or => or.IsCancelled);
            if (IsControllerAlive)
            {
                // Handlers are attached before Init and before LobbyBannerReadyEvent is
                // dispatched. RemoveStickyBanner detaches them again.
                Banner = loadingResult.Result;
                Banner.BannerClicked += OnBannerClicked;
                Banner.PosterShown += OnPosterShown;
                Banner.Init(_stickyBannerPosters);
                DispatchBubblingEvent(new LobbyBannerReadyEvent());
            }
        }

        private async Task<List<PosterModel>> GetPostersByGroupId(int groupId, int maxCount)
        {
            // Passes StopToken, so a stop cancels the load and the callers catch the resulting
            // OperationCanceledException.
            return await _bannerPostersProvider.GetPostersByGroupId(groupId, maxCount, StopToken);
        }

        private async Task UpdateArenaBanners()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "UpdateArenaBanners invoked");
            ArenaBanners = new List<ArenaBannerModel>();
            var workingTasks = new List<Task>();
            // Starts one task for each of groups 1 to 4. currentGroupId gives each lambda its own
            // copy of the loop value.
            for (var groupId = MainBannersGroupId + 1; groupId <= MaxBannersGroupsId; groupId++)
            {
                var currentGroupId = groupId;
                workingTasks.Add(TaskUtils.Run(() => GetPostersGroup(currentGroupId), StopToken));
            }

            try
            {
                // Only cancellation caused by StopToken is swallowed here. Any other failure
                // propagates to the caller.
                await Task.WhenAll(workingTasks);
            }
            catch (OperationCanceledException) when (StopToken.IsCancellationRequested)
            {
                Log.Info(LogCategory.Feature | LogCategory.Api, "Downloading of poster images for Arena Banners is cancelled");
            }

            if (!IsControllerAlive || !ArenaBanners.Any())
            {
                return;
            }

            // The tasks finish in any order, so the list is sorted by group.
            ArenaBanners = ArenaBanners.OrderBy(s => s.Group).ToList();
            // When the sticky banner has posters and all four groups produced a banner, the lowest
            // group is hidden. For example, with groups 1 to 4 present, group 1 is hidden and
            // three arena banners stay visible next to the sticky banner.
            if (_stickyBannerPosters != null && _stickyBannerPosters.Count > 0 && ArenaBanners.Count == MaxBannersGroupsId)
            {
                var bannerToHide = ArenaBanners.First();
                Log.Info($"Arena banner with GroupId {bannerToHide.Group} is hidden because of maximum banners amount per room is reached.");
                bannerToHide.IsVisible = false;
            }

            // The hidden banner is still included in the Add event, with IsVisible set to false.
            DispatchBubblingEvent(new ArenaBannersUpdateEvent(ArenaBanners, ArenaBannersUpdateAction.Add));
        }

        private async Task GetPostersGroup(int groupId)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "GetPostersGroup invoked");
            // Each group task switches to the game thread before it loads posters and adds its
            // banner to ArenaBanners.
            await SwitchContext.To(View.Game.GameThreadEnvironment);
            try
            {
                var loadedPosters = await GetPostersByGroupId(groupId, MaxItemsInGroup);
                // A group that returns no posters produces no banner.
                if (loadedPosters.Count > 0)
                {
                    await AddArenaBanner(loadedPosters, groupId);
                }
            }
            catch (OperationCanceledException)
            {
                Log.Info(LogCategory.Feature | LogCategory.Api, $"Downloading of poster images for group {groupId} is cancelled");
            }
        }

        private async Task AddArenaBanner(List<PosterModel> posters, int groupId)
        {
            Log.Info(LogCategory.Application | LogCategory.Init, $"{nameof(AddArenaBanner)} invoked");
            var postersInBanner = new LinkedList<PosterModel>();
            int index = 0;
            foreach (var poster in posters)
            {
                // Indices restart at 0 for each arena banner.
                poster.Index = index++;
                if (await TryInitializePosterControl(poster))
                {
                    postersInBanner.AddLast(poster);
                }
            }

            // A banner is added whenever the group returned posters, even if none of them
            // initialised.
            var banner = new ArenaBannerModel(postersInBanner, groupId);
            banner.BannerClicked += OnArenaBannerClicked;
            banner.PosterShown += OnPosterShown;
            ArenaBanners.Add(banner);
        }

        private void RemoveStickyBanner()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, $"{nameof(RemoveStickyBanner)} invoked");
            // LobbyBannersCleared is raised on every call, even when there is no banner to remove.
            LobbyBannersCleared();

            if (Banner != null)
            {
                Banner.BannerClicked -= OnBannerClicked;
                Banner.PosterShown -= OnPosterShown;
                Banner.Dispose();
            }

            // The posters are disposed only if there are any. After that the field is cleared so a
            // later call does not dispose them twice.
            if (!_stickyBannerPosters.IsNullOrEmpty())
            {
                DisposePosters(_stickyBannerPosters);
                _stickyBannerPosters = null;
            }
        }

        private void RemoveArenaBanners()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, $"{nameof(RemoveArenaBanners)} invoked");
            // The Remove event is dispatched even when ArenaBanners is null or empty, as it is on
            // the first RunUpdate.
            DispatchBubblingEvent(new ArenaBannersUpdateEvent(ArenaBanners, ArenaBannersUpdateAction.Remove));
            if (!ArenaBanners.IsNullOrEmpty())
            {
                foreach (var banner in ArenaBanners)
                {
                    banner.BannerClicked -= OnArenaBannerClicked;
                    banner.PosterShown -= OnPosterShown;
                    DisposePosters(banner.Posters);
                }
            }

            ArenaBanners = null;
        }

        /// <summary>
        /// For each poster, this detaches its node, removes any personal offer controller and
        /// disposes its banner view.
        /// </summary>
        private void DisposePosters(LinkedList<PosterModel> posters)
        {
            foreach (var poster in posters)
            {
                DeletePostersFromParent(poster);
                DeInitializePosterControl(poster);
                poster.Banner.DisposeIfNotNull();
            }
        }

        private static void DeletePostersFromParent(PosterModel poster)
        {
            // Removes the poster's node from its parent only when it is attached to one.
            var parent = poster.Banner.Node.Parent;
            if (parent != null)
            {
                var node = parent;
                if (node != null)
                {
                    node.RemoveChild(poster.Banner.Node);
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Unsubscribing comes first so that no new rebuild is triggered while the banners are
            // being torn down.
            _bannerPostersProvider.BannersUpdated -= OnUserMessagesUpdated;

            _choosePromoVotingSubscription.DisposeIfNotNull();
            _changingPersonalOfferSubscription.DisposeIfNotNull();
            _xhuntPassPurchasesSubscription.DisposeIfNotNull();

            RemoveStickyBanner();
            RemoveArenaBanners();
        }

        private async Task TryAddFeaturedGame()
        {
            // Takes the first game in the repository that is marked featured. Without one, the
            // sticky banner holds only posters.
            var returnedGame = _gamesProvider.GamesRepository.All.FirstOrDefault(g => g.IsFeatured);
            if (returnedGame == null)
            {
                return;
            }

            _featureGameViewModel = _gameIconViewModelBuilder.Build(returnedGame);
            _featureGameViewModel.IsMainFeatured = true;
            // The featured game's click and long tap are forwarded to this controller's public
            // events.
            _featureGameViewModel.Clicked += g => GameClicked(g);
            _featureGameViewModel.LongTap += g => GameLongTap(g);
            IGameIconNode icon = _iconFactory.CreateIcon(_featureGameViewModel);
            icon.View.AddMask();

            var result = await AsyncOps.TryOnBackgroundThread(() => _uiFactory.CreateAndInitialize<FeaturedGameInsideBanner>(), StopToken);
            // The icon is placed only when the view was created. Otherwise the icon's container is
            // disposed so it is not left behind.
            if (result.IsCompleted)
            {
                result.Result.SetIcon(icon);
                // Wraps the featured game view as a poster so the sticky banner shows it like any
                // other slide.
                _stickyBannerPosters.AddLast(new PosterModel(result.Result));
            }
            else
            {
                icon.ViewContainer.Dispose();
            }
        }

        private async void OnBannerClicked(UserMessageModel poster, LobbyBannerClickData bannerClickData)
        {
            // The handler is detached while the action runs, so further taps on the banner are
            // ignored until ExecuteMessageAction completes. It is re-attached only if Banner is
            // not null at that point.
            Banner.BannerClicked -= OnBannerClicked;
            HandleMultipleCta(poster, bannerClickData.TouchZoneRectangle, bannerClickData.TouchPoint);
            await ExecuteMessageAction(poster);
            if (Banner != null)
            {
                Banner.BannerClicked += OnBannerClicked;
            }
        }

        private async void OnArenaBannerClicked(UserMessageModel poster, ArenaBannerModel clickTarget)
        {
            clickTarget.BannerClicked -= OnArenaBannerClicked;
            HandleMultipleCta(poster, clickTarget.Bounds, clickTarget.TouchPoint);
            await ExecuteMessageAction(poster);
            // Unlike the sticky banner, the arena banner handler is re-attached without any check.
            clickTarget.BannerClicked += OnArenaBannerClicked;
        }

        private void HandleMultipleCta(UserMessageModel messageModel, Rectangle touchZoneRectangle, Point touchPoint)
        {
            // The action id stays 0 when the message has no action list. Otherwise a command picks
            // the action from the touch zone and the touch point.
            long actionId = 0;
            if (!messageModel.Data.Actions.IsNullOrEmpty())
            {
                actionId = _commandFactory.Get<IDefineInAppActionByTouchAreaCommand>().Execute(messageModel, touchZoneRectangle, touchPoint, true);
            }

            // The user action request is sent for every click, whether or not an action id was
            // found.
            _commandFactory.Get<ISendInAppUserActionRequestCommand>().Execute(messageModel.Id, actionId, messageModel.Data.Action);
        }

        private void OnPosterShown(UserMessageModel current, UserMessageModel next)
        {
            // Each poster id is reported only the first time it is shown. The id is recorded in
            // SeenUserPosters, and any later showing returns here.
            var userPosterId = current.Id;
            if (_gamerSettings.SeenUserPosters.Contains(userPosterId))
            {
                return;
            }

            _gamerSettings.SeenUserPosters.Add(userPosterId);
            // Logs the impression with the lobby_banner funnel, passing both the poster that was
            // shown and the next one.
            var evt = Analytics.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(current, next))
                .ApplyFunnel("lobby_banner")
                .Build();
            Analytics.LogEvent(evt);
        }

        /// <summary>
        /// Carries the two feature flags that the constructor copies into read-only fields.
        /// </summary>
        public class Parameters
        {
            public readonly bool IsStickyBannerEnabled;
            public readonly bool IsDynamicBannersEnabled;

            public Parameters(bool isStickyBannerEnabled, bool isDynamicBannersEnabled)
            {
                IsStickyBannerEnabled = isStickyBannerEnabled;
                IsDynamicBannersEnabled = isDynamicBannersEnabled;
            }
        }

        private async Task<bool> TryInitializePosterControl(PosterModel poster)
        {
            // A poster that is not a personal offer, or a personal offer poster whose id already
            // has a controller, returns true without creating anything.
            if (IsPersonalOfferPoster(poster) && !_poPostersControllersMap.ContainsKey(poster.Id))
            {
                // The payment page comes from the currently active offer, not from data on the
                // poster itself.
                var personalOfferModel = _personalOffersService.ActiveOffer;
                var paymentPageTemplateModel = await _paymentPageTemplateService.GetPaymentPageById(personalOfferModel.PaymentPageId);

                // An empty payment page returns false, so the caller leaves the poster out of its
                // banner.
                if (paymentPageTemplateModel != PaymentPageTemplateModel.Empty)
                {
                    // The poster's node is passed as a PersonalOfferBannerView. The controller is
                    // added as a child and recorded, so DeInitializePosterControl can remove it
                    // later.
                    var personalOfferController = _controllerFactory.CreateEx<PersonalOfferPosterController>(poster.Banner.Node as PersonalOfferBannerView)
                        .Build()
                        .WithData(paymentPageTemplateModel);
                    AddController(personalOfferController);
                    _poPostersControllersMap[poster.Id] = personalOfferController;

                    return true;
                }

                return false;
            }

            return true;
        }

        private void DeInitializePosterControl(PosterModel poster)
        {
            // Removes the map entry and the child controller together. A poster with no entry is
            // left as it is.
            if (_poPostersControllersMap.TryGetValue(poster.Id, out var posterController))
            {
                _poPostersControllersMap.Remove(poster.Id);
                RemoveController(posterController);
            }
        }

        private static bool IsPersonalOfferPoster(PosterModel poster)
        {
            // A poster counts as a personal offer only when its message action is
            // CallPersonalOffer.
            return poster.Poster.Data.Action == MessageAction.CallPersonalOffer;
        }
    }
}
