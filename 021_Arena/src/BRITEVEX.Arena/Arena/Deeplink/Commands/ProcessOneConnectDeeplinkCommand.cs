// ReSharper disable once CheckNamespace

using System;
using System.Threading.Tasks;
using Core.Utils;
using OneConnect;
using OneConnect.Exceptions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Common;
using BRITEVEX.CommonViews.Popups;
using XLog;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    /// <summary>
    /// Processes pending deeplinks through the deeplinking service and opens the OneConnect custom
    /// page for OneConnect deeplinks. Failures become popups shown on the controller passed to
    /// Execute.
    /// </summary>
    public class ProcessOneConnectDeeplinkCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ProcessOneConnectDeeplinkCommand");

        private readonly DeeplinkingService _deeplinkingService;
        private readonly ExecutionStrategies _executionStrategies;

        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;

        private readonly IOneConnect _oneConnect;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Set by Execute and read by the popup callbacks, so those callbacks always use the
        /// controller from the latest Execute call.
        /// </summary>
        private ControllerBase _controller;

        public ProcessOneConnectDeeplinkCommand
        (
            DeeplinkingService deeplinkingService,
            ExecutionStrategies executionStrategies,
            IOverlayFactory overlayFactory,
            UIFactory uiFactory,
            IOneConnect oneConnect,
            ICommandFactory commandFactory
        )
        {
            _deeplinkingService = deeplinkingService;
            _executionStrategies = executionStrategies;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _oneConnect = oneConnect;
            _commandFactory = commandFactory;
        }

        public void Execute(ControllerBase controller)
        {
            _controller = controller;

            // The built result is neither awaited nor stored, so Execute returns at once. The
            // strategies map a user cancel to an already completed task and a missing connection
            // to the connection-lost popup. Any other OneConnect exception or general exception
            // goes to the contact support command.
            Exec.AsyncBlock(
                    () => _deeplinkingService.ProcessLinks(ProcessDeeplink))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectUserCanceledException>(func,
                    () => TaskUtils.CompletedTask))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectNoInternetException>(func,
                    OnConnectionLost))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectException>(func, ShowErrorPopup))
                .With(func => _executionStrategies.ExecuteOnException<Exception>(func, ShowErrorPopup))
                .Build();
        }

        /// <summary>
        /// Returns true for any OneConnect deeplink, even when its page or payload is missing and
        /// nothing opens, and false for every other deeplink type. The boolean goes back to
        /// ProcessLinks.
        /// </summary>
        private async Task<bool> ProcessDeeplink(DeeplinkBase deeplink)
        {
            if (deeplink is OneConnectDeeplink)
            {
                Log.Trace(LogCategory.Feature,
                    "Process OneConnect the reset password from deeplink");

                var oneConnectDeeplink = deeplink as OneConnectDeeplink;
                // Page and Payload must both be non-blank. If either is missing, only a warning is
                // logged.
                if (!string.IsNullOrWhiteSpace(oneConnectDeeplink.Page) && !string.IsNullOrWhiteSpace(oneConnectDeeplink.Payload))
                {
                    await _oneConnect.OpenCustomPage(oneConnectDeeplink.Page, oneConnectDeeplink.Payload);
                }
                else
                {
                    Log.Warn(LogCategory.Feature,
                        "Page and Payload of oneConnectDeeplink can't be null or empty");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a ConnectionLostPopup with the generic and local-connection error texts and shows
        /// it on the stored controller.
        /// </summary>
        private Task OnConnectionLost()
        {
            return _controller.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                    .SetGenericErrorText()
                    .SetLocalConnectionErrorText());
        }

        /// <summary>
        /// Errors are routed to ContactSupportCommand on the stored controller.
        /// </summary>
        private Task ShowErrorPopup()
        {
            return _commandFactory.Get<ContactSupportCommand>().Execute(_controller);
        }
    }
}
