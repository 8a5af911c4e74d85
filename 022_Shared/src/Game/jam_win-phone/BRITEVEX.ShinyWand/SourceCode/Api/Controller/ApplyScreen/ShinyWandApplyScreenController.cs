/*
 * Runs the screen where the player applies a wand to a card of one album. Under a loading overlay,
 * PrepareData loads or reuses the albums info and picks the album id. It then initializes the
 * external card views, fetches the album's state and config, caches set logos and sets up the
 * tutorial, with each step depending on the one before. CreatePopupPresenter builds ten card views
 * and the presenter, and SetPopupData pushes the first data. Each apply detaches the Apply
 * handler, calls the service and redraws with the new info and applied card ids; wand expiry also
 * triggers a redraw.
 */
using System.Linq;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common;
using SYDENOR.Common.Utils;
using XLog;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Album;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.Command;
using BRITEVEX.ShinyWand.Controller.AlbumFinished;
using BRITEVEX.ShinyWand.Controller.Error;
using BRITEVEX.ShinyWand.Service;
using BRITEVEX.ShinyWand.Tutorial;
using BRITEVEX.ShinyWand.Tutorial.View;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.ApplyScreen;
using BRITEVEX.ShinyWand.View.ApplyScreen.Card;
using BRITEVEX.Tutorial.Api.Handler;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.Controller.ApplyScreen
{
    public class ShinyWandApplyScreenController :
        ShinyWandPopupControllerBase<ShinyWandApplyScreenPresenter, ShinyWandApplyScreen, IShinyWandApplyScreen>
    {
        private readonly IShinyWandService _service;
        private readonly ShinyWandImagesProvider _imagesProvider;
        private readonly IExternalCardViewManager _externalCardViewManager;
        private readonly ShinyWandAlbumService _albumService;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IControllerRunner _controllerRunner;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IUIFactory _uiFactory;
        private readonly ITutorialHandler _tutorialHandler;

        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;
        /// <summary>
        /// Card views handed to the presenter; empty until CreateCards runs, and disposed with the
        /// controller.
        /// </summary>
        private ShinyWandApplyCardView[] _cards = new ShinyWandApplyCardView[0];
        private int _albumId;
        private int _setId;
        private AlbumStateAndConfig _albumConfigAndState = AlbumStateAndConfig.Empty;
        /// <summary>
        /// Ids of every card applied successfully while this screen lives, in order; passed to the
        /// presenter on each redraw.
        /// </summary>
        private int[] _transformedCards = new int[0];
        /// <summary>
        /// Set once the hold-to-apply tutorial step has shown, and cleared after the next apply
        /// result.
        /// </summary>
        private bool _isTutorialInProgress;

        public ShinyWandApplyScreenController(IShinyWandService service, ShinyWandImagesProvider imagesProvider,
            IExternalCardViewManager externalCardViewManager, ShinyWandAlbumService albumService,
            IEventBusPublisher eventBusPublisher, IControllerRunner controllerRunner,
            IOverlayFactory overlayFactory, ICommandFactory commandFactory,
            IUIFactory uiFactory,
            IPresenterFactory presenterFactory, IRemoteAssetsHandler assetsHandler, ITutorialHandler tutorialHandler) :
            base(presenterFactory, assetsHandler)
        {
            _service = service;
            _imagesProvider = imagesProvider;
            _externalCardViewManager = externalCardViewManager;
            _albumService = albumService;
            _eventBusPublisher = eventBusPublisher;
            _controllerRunner = controllerRunner;
            _overlayFactory = overlayFactory;
            _commandFactory = commandFactory;
            _uiFactory = uiFactory;
            _tutorialHandler = tutorialHandler;

            // Held for the controller's whole life; OnDispose removes it so the service stops
            // calling a disposed controller.
            _service.WandsExpired += OnWandsExpired;
        }

        /// <summary>
        /// Refetches the albums info when wands expire and redraws with it. An Empty reply is
        /// ignored, so the screen keeps its last data. The album config is not refetched here.
        /// </summary>
        private void OnWandsExpired(ShinyWandExpiredModel model)
        {
            Observable.FromAsync(_service.GetAlbumsInfo)
                .Then(info =>
                {
                    if (info != ShinyWandAlbumsInfoModel.Empty)
                    {
                        _albumInfo = info;
                        UpdateData();
                    }
                }, StopToken);
        }

        protected override string AssetsTag => ShinyWandStaticAssetsTags.WandApplyScreen;

        /// <summary>
        /// Ids default to 0, which lets IsInfoValid fall back to the first album in the info.
        /// </summary>
        public void WithData(ShinyWandAlbumsInfoModel albumInfo, int albumId = 0, int setId = 0)
        {
            _albumInfo = albumInfo;
            _albumId = albumId;
            _setId = setId;
        }

        protected override async Task<bool> PrepareData()
        {
            // The overlay stays up until the whole chain completes, because the using block ends
            // only after the await.
            using (_overlayFactory.Show(ViewContext))
            {
                // Each step depends on the previous result. If a check fails, the value given
                // after the step (false or Empty) flows on instead, and PrepareData then returns
                // false.
                return await Observable.FromAsync(GetAlbumsInfo)
                    .ThenIf(IsInfoValid, InitializeExternalCardViews, false, StopToken)
                    .ThenIfTrue(GetAlbumStateAndConfig, AlbumStateAndConfig.Empty, StopToken)
                    .ThenIf(IsAlbumConfigValid, CacheSetLogos, false, StopToken)
                    .ThenIfTrue(SetupTutorial, true, StopToken);
            }
        }

        /// <summary>
        /// Reuses the info from WithData when it is not Empty. Checking it through IsInfoValid here
        /// already settles _albumId.
        /// </summary>
        private Task<ShinyWandAlbumsInfoModel> GetAlbumsInfo()
        {
            if (IsInfoValid(_albumInfo))
            {
                return Task.FromResult(_albumInfo);
            }

            return _service.GetAlbumsInfo();
        }

        /// <summary>
        /// Stores the info and, as a side effect, repairs the album id. If no album matches
        /// _albumId, the first album's id is used: 0 with albums 7 and 9 becomes 7. With an empty
        /// album list _albumId stays as it was. Only an Empty model counts as invalid.
        /// </summary>
        private bool IsInfoValid(ShinyWandAlbumsInfoModel info)
        {
            _albumInfo = info;

            if (_albumInfo.Albums.FirstOrDefault(value => value.AlbumId == _albumId) == null)
            {
                _albumId = _albumInfo.Albums.FirstOrDefault()?.AlbumId ?? _albumId;
            }

            return _albumInfo != ShinyWandAlbumsInfoModel.Empty;
        }

        private Task<bool> InitializeExternalCardViews()
        {
            // 0 here means neither WithData nor the albums list supplied an id.
            if (_albumId == 0)
            {
                Log.Error("Cant proceed without valid album id");
                return Task.FromResult(false);
            }

            return _externalCardViewManager.Initialize(new[] {_albumId});
        }

        private Task<AlbumStateAndConfig> GetAlbumStateAndConfig()
        {
            return _albumService.GetAlbumStateAndConfig(_albumId, false, StopToken);
        }

        private bool IsAlbumConfigValid(AlbumStateAndConfig response)
        {
            _albumConfigAndState = response;
            return _albumConfigAndState != AlbumStateAndConfig.Empty;
        }

        private async Task<bool> SetupTutorial()
        {
            await _tutorialHandler.Setup(ShinyWandTutorial.Types, TutorialStepsDependency.Dependent,
                ShinyWandStaticAssetsTags.Tutorial, DisposeToken);

            return true;
        }

        private Task<bool> CacheSetLogos()
        {
            return _commandFactory.Get<ShinyWandImagesCacheCommand>()
                .Execute(_albumConfigAndState, _imagesProvider, StopToken);
        }
        
        protected override Task<ShinyWandApplyScreenPresenter> CreatePopupPresenter()
        {
            return Observable.FromAsync(CreateCards)
                .ThenIfTrue(CreatePresenter, null, StopToken);
        }

        /// <summary>
        /// Exactly ten views are requested. StoreCards drops null entries and succeeds only if all
        /// ten remain, so nine usable views mean no presenter is created.
        /// </summary>
        private Task<bool> CreateCards()
        {
            return _uiFactory.CreateAndInitializeManyAsync<ShinyWandApplyCardView>(
                10, StopToken).Then(StoreCards, StopToken);
        }

        private Task<bool> StoreCards(ShinyWandApplyCardView[] cards)
        {
            _cards = cards?.Where(c => c != null).ToArray() ?? new ShinyWandApplyCardView[0];

            return Task.FromResult(_cards.Length == 10);
        }

        private Task<ShinyWandApplyScreenPresenter> CreatePresenter()
        {
            var parameters = new ShinyWandApplyScreenParameters(_cards, _externalCardViewManager, _imagesProvider);

            return PresenterFactory
                .CreateWithViewWithParamAsync<ShinyWandApplyScreenPresenter, ShinyWandApplyScreen,
                    ShinyWandApplyScreenParameters>(parameters, StopToken, true);
        }

        protected override void SetPopupData()
        {
            Presenter.PopupShown += OnPopupShown;
            _eventBusPublisher.PublishSimple(ShinyWandEvents.InternalTopic, ShinyWandEvents.ApplyScreenOpened);
            UpdateData();
        }

        private void OnPopupShown()
        {
            // Once the popup is visible, tries tutorial step 2. If it shows, the presenter is
            // redrawn with the tutorial flag set.
            _tutorialHandler.ShowStep<ShinyWandHoldToApplyTutorial>("shiny_wand.receive_flow",
                    2, DisposeToken)
                .ThenIfTrue(() =>
                {
                    _isTutorialInProgress = true;
                    UpdateData();
                    return Task.FromResult(true);
                }, true, DisposeToken);
        }

        private void UpdateData()
        {
            SubscribeForApply();
            Presenter.SetData(_albumInfo, _albumConfigAndState, _transformedCards, _setId, _isTutorialInProgress);
        }

        private void SubscribeForApply()
        {
            // Removing first keeps OnApply attached at most once, even though UpdateData runs on
            // every redraw.
            UnsubscribeFromApply();
            Presenter.Apply += OnApply;
        }

        private void UnsubscribeFromApply()
        {
            if (Presenter != null)
            {
                Presenter.Apply -= OnApply;
            }
        }

        private void OnApply(int cardId)
        {
            // Detaching before the request ignores further apply taps until ProcessApplyResult
            // redraws and subscribes again.
            UnsubscribeFromApply();

            // A valid result leads to tutorial step 3; an invalid one opens the error popup.
            _service.ApplyCard(_albumId, cardId)
                .Then(info => ProcessApplyResult(info, cardId), StopToken)
                .ThenIfTrue(ShowWandAppliedTutorial, false, StopToken)
                .ThenIfFalse(ShowError, ShinyWandResult.Close, StopToken);
        }

        /// <summary>
        /// A non-Empty reply replaces the info and appends cardId, so [4] followed by applying 8
        /// gives [4, 8]. The album-finished popup is awaited only when the album is Completed and
        /// has a coins reward. The redraw, which also reattaches OnApply, also runs after a failed
        /// apply, but is skipped once the controller is no longer alive.
        /// </summary>
        private async Task<bool> ProcessApplyResult(ShinyWandAlbumsInfoModel info, int cardId)
        {
            var isValid = info != ShinyWandAlbumsInfoModel.Empty;
            if (isValid)
            {
                _albumInfo = info;
                _transformedCards = _transformedCards.Concat(new[] {cardId}).ToArray();
                if (_albumInfo.Status == ShinyWandStatus.Completed && _albumInfo.HasCoinsReward)
                {
                    await ShowAlbumFinished(_albumInfo);
                }
            }

            if (IsControllerAlive)
            {
                _isTutorialInProgress = false;
                UpdateData();
            }

            return isValid;
        }

        private Task<ShinyWandResult> ShowAlbumFinished(ShinyWandAlbumsInfoModel info)
        {
            return _controllerRunner.Run<ShinyWandAlbumFinishedPopupController, ShinyWandResult>(this, c => c.WithData(info), null, null, StopToken);
        }

        private async Task<bool> ShowWandAppliedTutorial()
        {
            await _tutorialHandler.ShowStep<ShinyWandJustAppliedTutorial>("shiny_wand.receive_flow",
                3, StopToken);
            return true;
        }

        private Task<ShinyWandResult> ShowError()
        {
            return _controllerRunner.Run<ShinyWandErrorPopupController, ShinyWandResult>(this, null, null, null, StopToken);
        }

        /// <summary>
        /// Disposes the card views and the images provider, then detaches both event handlers
        /// before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            _cards.Each(c => c.Dispose());
            _imagesProvider.Dispose();
            UnsubscribeFromApply();
            _service.WandsExpired -= OnWandsExpired;
            base.OnDispose();
        }
    }
}
