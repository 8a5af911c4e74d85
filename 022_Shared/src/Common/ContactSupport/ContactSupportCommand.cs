/*
 * Shows a service-error popup that offers a contact-support action; choosing that action sends the
 * latest logs, shows a notification with the result and then closes the error popup. Each public
 * Execute builds the popup through CreatePopup and SetupPopup, subscribes one of the two
 * OnContactSupport handlers to the popup and awaits its display before disposing it. The
 * controller overloads show the popup through the controller and the overlay factory. The
 * view-context overload shows it modally in a child context and honours a cancellation token.
 */
using BRITEVEX.CommonViews.Contracts.Command;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.CommonViews.Popups;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.TextResources;
using BRITEVEX.Shared.Dev.Logging;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using Evtero;
using BRITEVEX.CommonViews.Contracts.Parameters;
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.ContactSupport
{
    [Obsolete(@"Use EventBusTopics.ServicePopups, EventBusEvents.ContactSupport")]
    public class ContactSupportCommand : IContactSupportCommand
    {
        private readonly RenvatraLogSender _logSender;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;

        public ContactSupportCommand(
            RenvatraLogSender logSender,
			UIFactory uiFactory,
			IAnonimusOverlayFactory overlayFactory)
        {
            _logSender = logSender;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        public async Task Execute(
            IControllerBase controller,
            PopupTextDescriptor popupText = null,
            IViewContext lockedContext = null,
            ErrorPopupSettings errorPopupSettings = null,
            IShowingBehavior<AbstractNode> showingBehavior = null)
        {
            var popup = CreatePopup(popupText, errorPopupSettings);
            // An explicitly passed context wins; otherwise the popup opens in the controller's own
            // context. The handler later derives its child context from the same one.
            var viewContext = lockedContext ?? controller.ViewContext;
            // The handler captures the resolved context and this popup so that it can close the
            // popup after the log notification is dismissed.
            popup.OnContactSupport += () => OnContactSupport(controller, viewContext, popup);

            await controller.CreateAndShowPopup(_overlayFactory, () => popup, viewContext, showingBehavior);
            popup.DisposeIfNotNull();
        }

        public Task Execute(IControllerBase controller, IViewContext viewContext)
        {
            return Execute(controller, lockedContext: viewContext);
        }

        public async Task Execute(IViewContext lockedContext, CancellationToken token = default(CancellationToken),
            PopupTextDescriptor popupText = null, ErrorPopupSettings popupSettings = null,
            IShowingBehavior<AbstractNode> showingBehavior = null)
        {
            var popup = CreatePopup(popupText, popupSettings);
            popup.OnContactSupport += () => OnContactSupport(lockedContext, token, popup);
            // The popup is shown in a child of the given context, and the child is disposed once
            // ShowModal returns or throws.
            using (var viewContext = lockedContext.CreateChild())
            {
                await viewContext.ShowModal(popup, token);
            }
            popup.DisposeIfNotNull();
        }

        /// <summary>
        /// Null settings fall back to a fresh ErrorPopupSettings with its default values before the
        /// button setup is applied.
        /// </summary>
        private ServiceErrorPopup CreatePopup(PopupTextDescriptor popupText, ErrorPopupSettings popupSettings)
        {
            var popup = _uiFactory
                .CreateAndInitialize<ServiceErrorPopup>()
                .WithText(popupText);

            var settings = popupSettings ?? new ErrorPopupSettings();
            SetupPopup(popup, settings);
            return popup;
        }

        /// <summary>
        /// WithoutButtons picks between the two content layouts. The close-button and cancellation
        /// flags are applied independently on top, so any combination of the three is possible.
        /// </summary>
        private void SetupPopup(ServiceErrorPopup popup, ErrorPopupSettings settings)
        {
            if (settings.WithoutButtons)
            {
                popup.PopupContent_WithoutOkCloseButtons();
            }
            else
            {
                popup.PopupContent_WithContactSupportButtons();
            }

            if (settings.WithoutCloseButton)
            {
                popup.WithoutCloseButton();
            }
            
            if (settings.WithoutCancellation)
            {
                popup.WithoutCancellation();
            }
        }
        
        /// <summary>
        /// Contact-support flow for the controller overloads. It locks a child of the popup's
        /// context, sends the last logs behind an overlay and shows the result through the
        /// controller, then closes the parent popup and disposes the child.
        /// </summary>
        private async void OnContactSupport(IControllerBase controller, IViewContext viewContext, ServiceErrorPopup parentPopup)
        {
            IViewContext childViewContext = viewContext.CreateChild();
            
            using (var lockedContext = await childViewContext.Lock())
            {
                string log;
                using (_overlayFactory.Show(lockedContext))
                {
                    log = await _logSender.SendLastLogs();
                }

                var lines = new List<string> { AppResources.LogSentText };
                // The notification shows the sent-log text followed by at most two chunks from
                // SplitBy(120) of the returned log, so it has no more than three lines whatever
                // the log's length.
                lines.AddRange(log.SplitBy(120).Take(2));
                
                await controller.CreateAndShowPopup(_overlayFactory,
                    () => _uiFactory
                        .CreateAndInitialize<GenericPopup>()
                        .WithOneButton(AppResources.Popups_btnName_Okay, AppResources.LogSentTitle, lines.ToArray()),
                    lockedContext);
            }

            // Closing the parent comes after the lock block, so the error popup stays open
            // underneath until the notification is dismissed.
            parentPopup.DoClose(Unit.Nothing);
            childViewContext.Dispose();
        }
        
        /// <summary>
        /// Same flow as the controller variant, but the lock and the modal honour the token.
        /// Cancellation is swallowed so that the finally block still closes the parent popup and
        /// disposes the child context.
        /// </summary>
        private async void OnContactSupport(IViewContext viewContext, CancellationToken token, ServiceErrorPopup parentPopup)
        {
            var childViewContext = viewContext.CreateChild();
            
            try
            {
                using (var lockedContext = await childViewContext.Lock(token))
                {
                    string log;
                    using (_overlayFactory.Show(lockedContext))
                    {
                        log = await _logSender.SendLastLogs();
                    }

                    var lines = new List<string> { AppResources.LogSentText };
                    lines.AddRange(log.SplitBy(120).Take(2));

                    var sentNotificationPopup = _uiFactory
                        .CreateAndInitialize<GenericPopup>()
                        .WithOneButton(AppResources.Popups_btnName_Okay, AppResources.LogSentTitle, lines.ToArray());
                
                    await lockedContext.ShowModal(sentNotificationPopup, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                parentPopup.DoClose(Unit.Nothing);
                childViewContext.Dispose();
            }
        }
    }
}
