/*
 * Runs the wand-received flow each time the service reports added wands. The flow fetches album
 * info, publishes it on the internal topic, shows the received popup or, for a completed album
 * with a coin reward, the compensation popup, and on Accept opens the apply screen. The WandsAdded
 * handler is removed while a flow runs and re-added afterwards, so additions during a flow start
 * no second one.
 */
using System.Threading.Tasks;
using Autofac;
using EventBus;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Controller.ApplyScreen;
using BRITEVEX.ShinyWand.Service;
using BRITEVEX.ShinyWand.View;

namespace BRITEVEX.ShinyWand.Controller.Receive
{
    public class ShinyWandReceivedActivationController : ControllerBase
    {
        private readonly IShinyWandService _service;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly BRITEVEX.AutofacExtensions.Controllers.IControllerRunner _controllerRunner;

        /// <summary>
        /// Empty until the first fetch; ShowWandReceived checks for this exact Empty instance by
        /// reference.
        /// </summary>
        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandReceivedActivationController(IShinyWandService service,
            IEventBusPublisher eventBusPublisher,
            BRITEVEX.AutofacExtensions.Controllers.IControllerRunner controllerRunner)
        {
            _service = service;
            _eventBusPublisher = eventBusPublisher;
            _controllerRunner = controllerRunner;
        }

        protected override void OnInitialize()
        {
            SubscribeForUpdates();
        }

        private void SubscribeForUpdates()
        {
            UnsubscribeFromUpdates();
            _service.WandsAdded += OnWandsAdded;
        }

        private void UnsubscribeFromUpdates()
        {
            _service.WandsAdded -= OnWandsAdded;
        }

        private void OnWandsAdded(ShinyWandUserStateModel state)
        {
            // Detaching first means WandsAdded events raised during the flow are ignored; the Then
            // re-attaches after the flow.
            UnsubscribeFromUpdates();
            Observable.FromAsync(RunShowWandReceivedFlow).
                Then(SubscribeForUpdates, DisposeToken);
        }

        private Task<ShinyWandResult> RunShowWandReceivedFlow()
        {
            // Each step starts only after the previous task, and DisposeToken cancels the chain
            // when this controller is disposed.
            return Observable
                .FromAsync(() => _service.GetAlbumsInfo())
                .Then(StoreAlbumsInfo, DisposeToken)
                .Then(ShowWandReceived, DisposeToken)
                .Then(TryShowApplyScreen, DisposeToken);
        }

        private void StoreAlbumsInfo(ShinyWandAlbumsInfoModel albumInfo)
        {
            _albumInfo = albumInfo;
            // Other listeners on the internal topic receive the same album info that the popups
            // show.
            _eventBusPublisher.Publish(ShinyWandEvents.InternalTopic, ShinyWandEvents.AlbumInfoReceived, _albumInfo);
        }

        private Task<ShinyWandResult> ShowWandReceived(Evtero.Unit u)
        {
            // Falls back to the service's cached AlbumInfo while the stored value is still the
            // Empty instance.
            var info = ReferenceEquals(_albumInfo, ShinyWandAlbumsInfoModel.Empty) ? _service.AlbumInfo : _albumInfo;
            // Example: Status Completed with HasCoinsReward true picks the compensation popup;
            // Completed without coins, or any other status, picks the regular popup.
            var showCompensationScreen = info.Status == BRITEVEX.ShinyWand.Api.Model.Dto.ShinyWandStatus.Completed && info.HasCoinsReward;
            return  showCompensationScreen ?
                ShowWandReceivedPopup<ShinyWandReceivedCompensationPopupController>(c => c.WithData(info)) :
                ShowWandReceivedPopup<ShinyWandReceivedPopupController>(c => c.WithData(info));
        }

        private Task<ShinyWandResult> ShowWandReceivedPopup<T>(System.Action<T> action) where T : ControllerWithResultBase<ShinyWandResult>
        {
            // The fourth argument is null here, unlike in the expired flow, which passes a gallery
            // view context there.
            return _controllerRunner.Run<T, ShinyWandResult>(this, action, null, null, DisposeToken);
        }

        private Task<ShinyWandResult> TryShowApplyScreen(ShinyWandResult result)
        {
            // Only Accept opens the apply screen, and it gets the stored _albumInfo rather than
            // the fallback; any other result passes through unchanged.
            return result == ShinyWandResult.Accept ? 
                _controllerRunner.Run<ShinyWandApplyScreenController, ShinyWandResult>(this, c => c.WithData(_albumInfo), null, null, DisposeToken) : 
                Task.FromResult(result);
        }
        
        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            UnsubscribeFromUpdates();
        }
    }
}
