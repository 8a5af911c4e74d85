/*
 * Controls the Sloto Cards bingo button in the bottom bar. OnStart reports the icon unavailable
 * when the BingoLobbyButton segment is off. Otherwise it announces the icon as available with a
 * container node and runs the ShowBingoLobbyIndication command asynchronously, rendering into that
 * container. Once that command completes, a controller that is still alive withdraws the icon
 * again. OnStop and OnDispose cancel the command's token, and dispose also frees the container.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.SlotoCardsBingo
{
    using System.Threading;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using BRITEVEX.Analytics;
    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.Contracts.LevelMap.View.DependencyInjection;
    using BRITEVEX.EventBusExtensions.Commands;
    using SM.Segmentation.API;
    using BRITEVEX.SlotoCardsBingo.API.Context;

    public class SlotoCardsBingoIconController : BottomIconControllerBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly GenericCommandProxy _commandProxy;
        private readonly Game _game;

        private ContainerNode _container;
        private CancellationTokenSource _bingoCancellationTokenSource;

        public SlotoCardsBingoIconController(
            RenvatraAnalytics analytics,
            Game game,
            IFeatureProvider featureProvider,
            GenericCommandProxy commandProxy) : base(FeatureIcon.SlotoCardsBingo, analytics)
        {
            _featureProvider = featureProvider;
            _commandProxy = commandProxy;
            _game = game;
        }

        protected override void OnInitialize()
        {
            // Built at initialize, before OnStart shares it with the bar and with the indication
            // context.
            _container = new ContainerNode(_game, 0);
        }

        protected override void OnStart()
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.BingoLobbyButton))
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            _bingoCancellationTokenSource = new CancellationTokenSource();
            DispatchFeatureAvailable(this, _container);
            // Not awaited: the returned task is dropped and OnStart finishes while the command is
            // still running.
            ShowBingoIndication(_bingoCancellationTokenSource.Token).ConfigureAwait(false);
        }

        protected override void OnStop()
        {
            CancelBingoIndication();
        }

        protected override void OnDispose()
        {
            CancelBingoIndication();
            _container.DisposeIfNotNull();
        }

        private async Task ShowBingoIndication(CancellationToken cancellationToken)
        {
            var context = new BingoIndicationContext(ViewContext, _container, cancellationToken);
            await this._commandProxy.Execute("SM.SlotoCardsBingo",
                                             "ShowBingoLobbyIndication", context);

            // A stop or dispose during the await leaves the controller not alive, and then nothing
            // more is dispatched.
            if (!IsControllerAlive)
                return;

            DispatchFeatureNotAvailable(this);
        }

        private void CancelBingoIndication()
        {
            // Cancel is skipped when no source exists because the segment was off; clearing the
            // field means dispose after stop finds nothing left to cancel.
            _bingoCancellationTokenSource?.Cancel();
            _bingoCancellationTokenSource.DisposeIfNotNull();
            _bingoCancellationTokenSource = null;
        }
    }
}
