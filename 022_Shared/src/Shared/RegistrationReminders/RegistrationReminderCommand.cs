/*
 * Shows a registration reminder popup only when the service approves the trigger. The popup is
 * hosted in a RegistrationInfoPopupController added under the calling controller and tagged with
 * the given category. The reminder timestamp is recorded afterwards.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationReminderCommand : CommandBase
    {
        private readonly RegistrationReminderService _service;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public RegistrationReminderCommand(
            RegistrationReminderService service,
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory)
        {
            _service = service;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }


        public async Task Execute<TPopup>(
            ControllerBase controller,
            RegistrationReminderTriggers trigger,
            string category,
            IViewContext viewContext = null)
            where TPopup : Popup<RegistrationInfoPopupResult>
        {
            if (!_service.Approve(trigger))
                return;

            // Awaiting the child controller means UpdateTimeStamp runs only after it finishes. If
            // it throws, the timestamp is not updated.
            await
                controller.CreateAndAddController<RegistrationInfoPopupController<TPopup>, Unit>(
                    _controllerFactory,
                    _overlayFactory,
                    c => c.WithReminderCategory(category),
                    viewContext: viewContext ?? controller.ViewContext);

            _service.UpdateTimeStamp();
        }
    }
}
