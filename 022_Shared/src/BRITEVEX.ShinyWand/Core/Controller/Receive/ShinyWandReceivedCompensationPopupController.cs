/*
 * Runs the compensation popup shown when a completed album carries a coin reward. WithData
 * publishes ReceivingPopupOpened and stores the album info, SetPopupData passes it to the
 * presenter, and Process executes the SKU post-processor command on the album's rewards before
 * returning the popup's result unchanged.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.CompensationPopup;
using BRITEVEX.SkuHandler.API.Command;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.ShinyWand.Controller.Receive
{
    public class ShinyWandReceivedCompensationPopupController : ShinyWandPopupControllerBase<
        ShinyWandCompensationPopupPresenter,
        View.CompensationPopup.ShinyWandCompensationPopup,
        View.CompensationPopup.IShinyWandCompensationPopup>
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IEventBusPublisher _eventBusPublisher;

        /// <summary>
        /// Empty until WithData is called; its Rewards are what Process hands to the command.
        /// </summary>
        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandReceivedCompensationPopupController(IPresenterFactory presenterFactory,
            IRemoteAssetsHandler assetsHandler,
            ICommandFactory commandFactory,
            IEventBusPublisher eventBusPublisher)
            : base(presenterFactory, assetsHandler)
        {
            _commandFactory = commandFactory;
            _eventBusPublisher = eventBusPublisher;
        }

        protected override string AssetsTag
        {
            get { return ShinyWand.Assets.ShinyWandStaticAssetsTags.WandCompensationPopup; }
        }

        public void WithData(ShinyWandAlbumsInfoModel albumInfo)
        {
            // Published when the data is set, which comes before the popup is shown.
            _eventBusPublisher.PublishSimple(ShinyWandEvents.InternalTopic, ShinyWandEvents.ReceivingPopupOpened);
            _albumInfo = albumInfo;
        }
        
        protected override void SetPopupData()
        {
            Presenter.SetData(_albumInfo);
        }

        protected override async Task<ShinyWandResult> Process(ShinyWandResult result)
        {
            // Runs for every result, not just Accept, and the result is returned only after the
            // command's task finishes.
            await _commandFactory.Get<ISkuHandlerPostProcessorCommand>().Execute(_albumInfo.Rewards);
            return result;
        }
    }
}
