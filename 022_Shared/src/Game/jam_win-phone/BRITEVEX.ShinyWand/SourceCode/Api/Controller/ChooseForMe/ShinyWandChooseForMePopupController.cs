/*
 * Runs a popup built from the expired-wand model given to WithData. PrepareData initializes the
 * external card views for the model's albums and then loads the state and config of its first
 * album. The presenter is created with the card view manager. TrySetData then creates one card
 * view per card in the model and passes the model, the views and the config to the presenter.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Album;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.ChooseForMe;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.Controller.ChooseForMe
{
    public class ShinyWandChooseForMePopupController :
        ShinyWandPopupControllerBase<ShinyWandChooseForMePopupPresenter, ShinyWandChooseForMePopup, IShinyWandChooseForMePopup>
    {
        private readonly IUIFactory _uiFactory;
        private readonly ShinyWandAlbumService _albumService;
        private readonly IExternalCardViewManager _cardViewManager;
        /// <summary>
        /// Empty until WithData runs; every later step reads its Albums and Cards.
        /// </summary>
        private ShinyWandExpiredModel _shinyExpiredModel = ShinyWandExpiredModel.Empty;
        private AlbumStateAndConfig _cardsConfig = AlbumStateAndConfig.Empty;
        private ShinyWandChooseForMeCardView[] _cardViews = new ShinyWandChooseForMeCardView[0];

        public ShinyWandChooseForMePopupController(IPresenterFactory presenterFactory,
            IRemoteAssetsHandler assetsHandler, IUIFactory uiFactory,
            ShinyWandAlbumService albumService,
            IExternalCardViewManager cardViewManager) :
            base(presenterFactory, assetsHandler)
        {
            _uiFactory = uiFactory;
            _albumService = albumService;
            _cardViewManager = cardViewManager;
        }

        protected override string AssetsTag => ShinyWandStaticAssetsTags.ChooseForMePopup;

        public void WithData(ShinyWandExpiredModel model)
        {
            _shinyExpiredModel = model;
        }

        protected override Task<bool> PrepareData()
        {
            // The config is loaded only if card view initialization returned true; otherwise
            // PrepareData yields false.
            return _cardViewManager
                .Initialize(_shinyExpiredModel.Albums)
                .ThenIfTrue(PrepareCardsConfig, false, StopToken);
        }

        private Task<bool> PrepareCardsConfig()
        {
            return GetCardsConfig().Then(SaveConfig, StopToken);
        }

        private Task<AlbumStateAndConfig> GetCardsConfig()
        {
            // Only the first album is loaded; with no albums, FirstOrDefault passes 0.
            return _albumService.GetAlbumStateAndConfig(_shinyExpiredModel.Albums.FirstOrDefault(), false, StopToken);
        }

        private Task<bool> SaveConfig(AlbumStateAndConfig config)
        {
            // Any config is accepted, Empty included, so this step always succeeds.
            _cardsConfig = config;
            return Task.FromResult(true);
        }

        protected override Task<ShinyWandChooseForMePopupPresenter> CreatePopupPresenter()
        {
            return PresenterFactory
                .CreateWithViewWithParamAsync<ShinyWandChooseForMePopupPresenter, ShinyWandChooseForMePopup,
                    IExternalCardViewManager>(_cardViewManager, StopToken, true);
        }

        protected override Task<bool> TrySetData()
        {
            return PrepareCards()
                .Then(StoreCards, StopToken)
                .ThenIfTrue(SetData, false, StopToken);
        }

        private Task<ShinyWandChooseForMeCardView[]> PrepareCards()
        {
            // Creates one view per expired card, so a model with no cards produces no views.
            return _uiFactory.CreateAndInitializeManyAsync<ShinyWandChooseForMeCardView>(_shinyExpiredModel.Cards.Length, StopToken);
        }

        private Task<bool> StoreCards(ShinyWandChooseForMeCardView[] cardViews)
        {
            _cardViews = cardViews;
            // An empty array fails the step, and SetData never runs.
            return Task.FromResult(_cardViews.Length > 0);
        }

        private Task<bool> SetData()
        {
            Presenter.SetData(_shinyExpiredModel, _cardViews, _cardsConfig);

            return Task.FromResult(true);
        }

        protected override void OnDispose()
        {
            // The stored array is not filtered, so each entry is disposed only if present.
            _cardViews.Each(v => v.DisposeIfNotNull());
            base.OnDispose();
        }
    }
}
