/*
 * Handles the ShowRegistrationReminder bus command by opening a reminder popup controller under
 * the root controller tagged RegistrationRemindersRoot. The reminder service must approve the
 * trigger. The controller is then created on the game thread with a token linked to the root's
 * StopToken and the command's cancellation. After that call returns, the service timestamp is
 * updated and RegistrationReminderShown is published on SM.RegistrationReminders.
 */
using System.Threading;
using System.Threading.Tasks;
using Core;
using EventBus;
using EventBus.Extensions;
using EventBus.Extensions.Commands;
using Evtero.Components;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.RegistrationReminders.API.Command.Params;
using BRITEVEX.Shared.RegistrationReminders.Views;

namespace BRITEVEX.Shared.RegistrationReminders
{
	public class ShowRegistrationReminderCommand : EventBusCommand<ShowRegistrationReminderParams>
	{
		private readonly ModulesOrchestrator _orchestrator;
		private readonly IControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly IRegistrationReminderService _registrationReminderService;
		private readonly IEventBusPublisher _eventBusPublisher;

		public ShowRegistrationReminderCommand(
			ModulesOrchestrator orchestrator,
			IControllerFactory controllerFactory,
			IOverlayFactory overlayFactory,
			IRegistrationReminderService registrationReminderService,
			ResponseWithTopic responseWithTopic,
			IEventBusService busService) : base(responseWithTopic, busService)
		{
			_orchestrator = orchestrator;
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_registrationReminderService = registrationReminderService;
			_eventBusPublisher = busService;
		}

		protected override async Task ProcessCommand(ShowRegistrationReminderParams param)
		{
			var parentController = _orchestrator.GetByTag("RegistrationRemindersRoot");
			// If no controller is bound to the tag, or the service does not approve the trigger,
			// the command ends without showing anything.
			if (parentController != null && _registrationReminderService.Approve(param.Trigger))
			{
				var controllerCancellationSource = CancellationTokenSource.CreateLinkedTokenSource(parentController.StopToken, param.CancellationToken);
				if (param.ViewContext.IsAlive && !controllerCancellationSource.IsCancellationRequested)
				{
					await SwitchContext.To(param.ViewContext.View.Game.GameThreadEnvironment);

					// Cancellation is checked again because it may arrive while the thread switch
					// is awaited.
					if (!controllerCancellationSource.IsCancellationRequested)
					{
						await parentController.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForReminderPopup>, Evtero.Unit>(_controllerFactory, _overlayFactory,
								popupController => { popupController.Trigger = param.Trigger; },
								null,
								param.ViewContext,
								controllerCancellationSource.Token)
							.ConfigureAwait(false);
						// Runs after the awaited call returns, whatever result the popup
						// controller produced.
						_registrationReminderService.UpdateTimeStamp();

						_eventBusPublisher.PublishSimple("SM.RegistrationReminders", "RegistrationReminderShown");
					}
				}
			}
		}
	}
}
