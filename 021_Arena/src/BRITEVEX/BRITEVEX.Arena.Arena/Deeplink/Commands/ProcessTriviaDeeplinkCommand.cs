/*
 * Handles trivia deeplinks by passing ProcessDeeplink to the deeplinking service's ProcessLinks.
 * When an accepted trivia deeplink arrives, it opens trivia through OpenTriviaCommand on the
 * controller given to Execute. The whole run is wrapped in an execution strategy that calls
 * ShowErrorPopup when an exception occurs. Execute stores the controller first, because both the
 * command and the error popup depend on it.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.TriviaTeaser;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Utils;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Deeplinking;
using XLog;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands {
    public class ProcessTriviaDeeplinkCommand {
        private static readonly Logger Log 
            = LogManager.Default.GetLogger(nameof(ProcessTriviaDeeplinkCommand));

        private readonly DeeplinkingService _deeplinkingService;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Set by each Execute call. A later call replaces it for both the trivia command and the
        /// error popup.
        /// </summary>
        private ControllerBase _controller;

        public ProcessTriviaDeeplinkCommand(
            DeeplinkingService deeplinkingService,
            ExecutionStrategies executionStrategies,
            IOverlayFactory overlayFactory,
            UIFactory uiFactory,
            ICommandFactory commandFactory) {
            _deeplinkingService = deeplinkingService;
            _executionStrategies = executionStrategies;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
        }

        public Task Execute(
            ControllerBase controller
        ) {
            _controller = controller;

            // The async block is wrapped by ExecuteOnException<Exception>, so an exception from
            // link processing leads to ShowErrorPopup.
            return Exec.AsyncBlock(() => {
                return _deeplinkingService.ProcessLinks(ProcessDeeplink);
            }).With(
                func =>
                    _executionStrategies.ExecuteOnException<Exception>(func, ShowErrorPopup)
            ).Build();
        }

        private async Task<bool> ProcessDeeplink(DeeplinkBase deeplink) {
            // Returns true for every trivia deeplink once it has been processed, and false for any
            // other deeplink type.
            if (deeplink is TriviaDeeplink triviaDeeplink) {
                Log.Trace(LogCategory.Feature, "Processing Trivia deeplink...");

                if (IsValidDeeplink(triviaDeeplink)) {
                    await _commandFactory.Get<Trivia.Bootstrap.Command.OpenTriviaCommand>()
                        .Execute(_controller);
                }

                Log.Trace(LogCategory.Feature, "Trivia deeplink has been processed.");
                return true;
            }

            return false;
        }

        private bool IsValidDeeplink(TriviaDeeplink deeplink) {
            return true;
        }

        private Task ShowErrorPopup() {
            // Shows a connection-lost popup over the stored controller, filled with generic and
            // local connection error text.
            return _controller.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                    .SetGenericErrorText()
                    .SetLocalConnectionErrorText());
        }
    }
}
