/*
 * Shows the popup for a finished album and grants its rewards. The caller runs WithData first,
 * which announces the popup on the internal event topic and stores the album info. The base flow
 * then calls SetPopupData to hand that info to the presenter, and calls Process once the popup
 * returns a result.
 */
using EventBus;
using EventBus.Extensions;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.AlbumFinished;
using BRITEVEX.SkuHandler.API.Command;
using BRITEVEX.SkuHandler.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.ShinyWand.Controller.AlbumFinished
{
    public class ShinyWandAlbumFinishedPopupController :
        ShinyWandPopupControllerBase<ShinyWandAlbumFinishedPopupPresenter, ShinyWandAlbumFinishedPopup, IShinyWandAlbumFinishedPopup>
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IEventBusPublisher _eventBusPublisher;

        /// <summary>
        /// Starts as Empty, so SetPopupData and Process still have a value if WithData was never
        /// called.
        /// </summary>
        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandAlbumFinishedPopupController(
            IPresenterFactory presenterFactory,
            ICommandFactory commandFactory,
            IEventBusPublisher eventBusPublisher,
            IRemoteAssetsHandler assetsHandler) :
            base(presenterFactory, assetsHandler)
        {
            _commandFactory = commandFactory;
            _eventBusPublisher = eventBusPublisher;
        }

        protected override string AssetsTag => ShinyWandStaticAssetsTags.WandAlbumFinishedPopup;

        public void WithData(ShinyWandAlbumsInfoModel albumInfo)
        {
            // Publishes on every call, before the info is stored.
            _eventBusPublisher.PublishSimple(ShinyWandEvents.InternalTopic, ShinyWandEvents.ReceivingPopupOpened);
            _albumInfo = albumInfo;
        }

        protected override void SetPopupData()
        {
            Presenter.SetData(_albumInfo);
        }

        /// <summary>
        /// Waits for the reward post-processor to handle the album's Rewards, then passes the
        /// popup's result through unchanged.
        /// </summary>
        protected override async Task<ShinyWandResult> Process(ShinyWandResult result)
        {
            await _commandFactory.Get<ISkuHandlerPostProcessorCommand>()
                .Execute<SkuModel>(_albumInfo.Rewards);

            return result;
        }
    }
}
