/*
 * Runs the Go4It bottom-bar icon. On start it reports the icon unavailable if the Go4It feature
 * flag is off. Otherwise it reports the icon available with its own container node and starts the
 * ShowGo4ItLobbyIndication command, which draws into that container. When the command returns and
 * the controller is still alive, the icon is reported unavailable again. Stop and dispose cancel
 * the pending command through the shared token source.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Go4It
{
    using System.Threading;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using BRITEVEX.Analytics;
    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.EventBusExtensions.Commands;
    using BRITEVEX.Go4It.API.Context;
    using SM.Segmentation.API;

    public class Go4ItIconController : BottomIconControllerBase
    {
        private readonly Game _game;
        private readonly IFeatureProvider _featureProvider;
        private readonly GenericCommandProxy _commandProxy;
        private CancellationTokenSource _go4ItCancellationTokenSource;
        private ContainerNode _container;

        public Go4ItIconController(
            Game game,
            IFeatureProvider featureProvider,
            GenericCommandProxy commandProxy,
            RenvatraAnalytics analytics) : base(FeatureIcon.Go4It, analytics)
        {
            _game = game;
            _featureProvider = featureProvider;
            _commandProxy = commandProxy;
        }

        protected override void OnInitialize()
        {
            // Made at initialize so the container exists before OnStart hands it to the bar and to
            // the indication context.
            _container = new ContainerNode(_game, 0);
        }

        protected override void OnStart()
        {
            if (!_featureProvider.IsFeatureIdEnabled(GameFeatureString.Go4It))
            {
                DispatchFeatureNotAvailable(this);

                return;
            }

            _go4ItCancellationTokenSource = new CancellationTokenSource();
            DispatchFeatureAvailable(this, _container);
            // The task is not awaited, so OnStart returns while the command runs; the token lets
            // stop or dispose cancel it.
            ShowGo4ItIndication(_go4ItCancellationTokenSource.Token).ConfigureAwait(false);
        }

        protected override void OnStop()
        {
            CancelGo4ItIndication();
        }

        protected override void OnDispose()
        {
            CancelGo4ItIndication();
            _container.DisposeIfNotNull();
        }

        private async Task ShowGo4ItIndication(CancellationToken cancellationToken)
        {
            var context = new Go4ItIndicationContext(ViewContext, _container, cancellationToken);
            await _commandProxy.Execute("SM.Go4It",
                "ShowGo4ItLobbyIndication", context);

            // Skips the dispatch when the controller was stopped or disposed while the command
            // ran.
            if (!IsControllerAlive)
                return;

            DispatchFeatureNotAvailable(this);
        }

        private void CancelGo4ItIndication()
        {
            // The ?. skips Cancel when OnStart returned early and no source was made; clearing the
            // field keeps a later call from cancelling the old source again.
            _go4ItCancellationTokenSource?.Cancel();
            _go4ItCancellationTokenSource.DisposeIfNotNull();
            _go4ItCancellationTokenSource = null;
        }
    }
}
