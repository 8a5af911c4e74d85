/*
 * Runs ProcessOneConnectDeeplinkCommand each time DeeplinkingService raises DeeplinkAdded while
 * this controller is started. The handler is attached in OnStart and detached in OnStop, so links
 * added before start or after stop do not trigger it here. The command's task is not awaited.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.Shared.Deeplinking;
using XLog;
using Logger = XLog.Logger;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public class OneConnectDeeplinkingController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("OneConnectDeeplinkingController");

        private readonly DeeplinkingService _deeplinkingService;
        private readonly ICommandFactory _commandFactory;

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        public OneConnectDeeplinkingController(
            DeeplinkingService deeplinkingService,
            ICommandFactory commandFactory)
        {
            _deeplinkingService = deeplinkingService;
            _commandFactory = commandFactory;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _deeplinkingService.DeeplinkAdded += OnDeeplinkAdded;
        }

        protected override void OnStop()
        {
            _deeplinkingService.DeeplinkAdded -= OnDeeplinkAdded;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// No check on the kind of added link is made here; every DeeplinkAdded event runs the
        /// command.
        /// </summary>
        private void OnDeeplinkAdded()
        {
            _commandFactory.Get<ProcessOneConnectDeeplinkCommand>().Execute(this);
        }
    }
}
