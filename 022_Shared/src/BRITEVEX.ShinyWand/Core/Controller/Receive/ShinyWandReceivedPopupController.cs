/*
 * Runs the wand-received popup for an album that is not being compensated. WithData publishes
 * ReceivingPopupOpened and stores the album info. PrepareData sets up the wand tutorials from
 * their own asset tag. SetPopupData hooks PopupShown and passes the data to the presenter. When
 * the popup is shown for an album whose status is Active, the first receive-flow tutorial step is
 * shown; OnDispose removes the handler.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common;
using SYDENOR.Common.View;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.ShinyWand.Tutorial;
using BRITEVEX.ShinyWand.Tutorial.View;
using BRITEVEX.ShinyWand.View;
using BRITEVEX.ShinyWand.View.ReceivePopup;
using BRITEVEX.Tutorial.Api.Handler;

namespace BRITEVEX.ShinyWand.Controller.Receive
{
    public class ShinyWandReceivedPopupController : ShinyWandPopupControllerBase<
        ShinyWandReceivedPopupPresenter,
        View.ReceivePopup.ShinyWandReceivedPopup,
        View.ReceivePopup.IShinyWandReceivedPopup>
    {
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly ITutorialHandler _tutorialHandler;

        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandReceivedPopupController(IPresenterFactory presenterFactory,
            IRemoteAssetsHandler assetsHandler,
            IEventBusPublisher eventBusPublisher,
            ITutorialHandler tutorialHandler) 
            : base(presenterFactory, assetsHandler)
        {
            _eventBusPublisher = eventBusPublisher;
            _tutorialHandler = tutorialHandler;
        }

        protected override string AssetsTag
        {
            get { return ShinyWand.Assets.ShinyWandStaticAssetsTags.WandReceivedPopup; }
        }

        public void WithData(ShinyWandAlbumsInfoModel albumInfo)
        {
            _eventBusPublisher.PublishSimple(ShinyWandEvents.InternalTopic, ShinyWandEvents.ReceivingPopupOpened);
            // Stored here and read later by SetPopupData and OnPopupShown.
            _albumInfo = albumInfo;
        }

        protected override Task<bool> PrepareData()
        {
            // Whatever Setup resolves to, the Then maps it to true.
            return _tutorialHandler
                .Setup(ShinyWandTutorial.Types, TutorialStepsDependency.Dependent, ShinyWand.Assets.ShinyWandStaticAssetsTags.Tutorial, DisposeToken)
                .Then(_ => Task.FromResult(true), DisposeToken);
        }

        protected override void SetPopupData()
        {
            // Each call adds one handler, and OnDispose removes one.
            Presenter.PopupShown += OnPopupShown;
            Presenter.SetData(_albumInfo);
        }

        private void OnPopupShown()
        {
            // Other statuses, Completed included, show the popup without the tutorial.
            if (_albumInfo.Status == ShinyWandStatus.Active)
            {
                // Shows step 1 of the "shiny_wand.receive_flow" tutorial.
                _tutorialHandler.ShowStep<ShinyWandReceivedTutorial>("shiny_wand.receive_flow", 1, DisposeToken);
            }
        }

        protected override void OnDispose()
        {
            // Presenter can be null when the controller is disposed before one was created.
            if (Presenter != null)
            {
                Presenter.PopupShown -= OnPopupShown;
            }
            // Lets the base clean up after this controller's handler is detached.
            base.OnDispose();
        }
    }
}
