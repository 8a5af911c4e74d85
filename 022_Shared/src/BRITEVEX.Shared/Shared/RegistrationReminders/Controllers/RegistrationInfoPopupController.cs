/*
 * Shows a registration reminder popup chosen by Trigger and, if asked for, a follow-up details
 * popup. OnStart checks the reminder service, waits for the "reminder_popups" asset tag, builds
 * the popup through the factory and awaits its result. An OpenDetails result opens the details
 * popup. Each return path of OnStart calls Complete with Evtero.Unit.Nothing. Either popup can get
 * a child BoundLoginController: a finished login closes the first popup with Connect, or calls
 * CloseAfterConnected on the details popup.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.SocialLogin.API.Controller;

namespace BRITEVEX.Shared.RegistrationReminders
{
	public class RegistrationInfoPopupController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase, ICommandFactoryAware
	{
		private readonly IFeatureProvider _featureProvider;
		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly IRegistrationReminderService _registrationReminderService;
		private readonly ICommandFactory _commandFactory;
		private readonly IRegistrationReminderPopupFactory _popupFactory;
		private readonly IControllerFactory _controllerFactory;
		/// <summary>
		/// Login controller for the first popup's view; assigned only when that popup implements
		/// IConnectToLoginModeViewHolder.
		/// </summary>
		private BoundLoginController _reminderLoginController;
		/// <summary>
		/// Login controller for the details popup's view; created only when the details popup is
		/// shown.
		/// </summary>
		private BoundLoginController _reminderAfterDetailsLoginController;

		/// <summary>
		/// Picks the popup type through the factory and is checked against the reminder service, so
		/// it must be set before OnStart runs.
		/// </summary>
		public RegistrationReminderTriggers Trigger;

		public RegistrationInfoPopupController(
			IUIFactory uiFactory,
			IOverlayFactory loadingOverlayFactory,
			IFeatureProvider featureProvider,
			IRemoteAssetsHandler assetsHandler,
			IRegistrationReminderService registrationReminderService,
			ICommandFactory commandFactory,
			IRegistrationReminderPopupFactory popupFactory,
			IControllerFactory controllerFactory) : base(uiFactory, loadingOverlayFactory)
		{
			_featureProvider = featureProvider;
			_assetsHandler = assetsHandler;
			_registrationReminderService = registrationReminderService;
			_commandFactory = commandFactory;
			_popupFactory = popupFactory;
			_controllerFactory = controllerFactory;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		public ICommandFactory CommandFactory
		{
			get { return _commandFactory; }
		}

		protected override void OnInitialize()
		{
		}

		private async Task<PopupV3< RegistrationInfoPopupResult>> CreateRegistrationInfoPopup()
		{
			var registrationInfoPopup = await _popupFactory.GetPopup(Trigger, StopToken);
			// If the controller stopped during the await, the popup is returned without bonus
			// setup or login binding. OnStart then sees IsControllerAlive is false and completes.
			if (!IsControllerAlive) return registrationInfoPopup;

			var standaloneRegistrationInfoPopup = registrationInfoPopup as StandalonePopup;
			// Only a StandalonePopup gets the bonus flag. For any other popup type, or a null
			// popup, the cast yields null and the call is skipped.
			standaloneRegistrationInfoPopup?.WithBonus(_featureProvider.IsSegmentIdEnabled(GameFeature.MegaBonusFreespins));

			BindLoginHandlerForPopup(registrationInfoPopup);

			return registrationInfoPopup;
		}

		private void BindLoginHandlerForPopup(PopupV3<RegistrationInfoPopupResult> viewModeHolder)
		{
			var loginModeViewHolder = viewModeHolder as IConnectToLoginModeViewHolder;
			if (loginModeViewHolder != null)
			{
				_reminderLoginController = _controllerFactory.CreateEx<BoundLoginController>()
					.WithContext(ViewContext.CreateChild())
					.Set(c => c.SetData("reminder", loginModeViewHolder.View))
					.Build();
				var registrationInfoPopup = viewModeHolder;
				// Captures the popup so that a finished login closes it with Connect, which
				// OnStart treats as a result other than OpenDetails.
				_reminderLoginController.OnLoginCompleted = () => registrationInfoPopup.DoClose(RegistrationInfoPopupResult.Connect);
				AddController(_reminderLoginController);
			}
		}

		private void BindLoginHandlerForOpenDetailsPopup(RegistrationInfoDetailsPopup viewModeHolder)
		{
			var loginModeViewHolder = viewModeHolder;
			if (loginModeViewHolder != null)
			{
				_reminderAfterDetailsLoginController = _controllerFactory.CreateEx<BoundLoginController>()
					.WithContext(ViewContext.CreateChild())
					.Set(c => c.SetData("reminder", loginModeViewHolder.View))
					.Build();
				var registrationInfoPopup = viewModeHolder;
				_reminderAfterDetailsLoginController.OnLoginCompleted = () => registrationInfoPopup.CloseAfterConnected();
				AddController(_reminderAfterDetailsLoginController);
			}
		}

		protected override async void OnStart()
		{
			// Stops before loading any assets when the service reports that this trigger would
			// duplicate a sharing reminder.
			if (_registrationReminderService.WillDuplicateSharingReminder(Trigger))
			{
				Complete(Evtero.Unit.Nothing);
				return;
			}

			var popupAssetsLoaded = await _assetsHandler.RequestAndWait("reminder_popups", StopToken);

			if (!popupAssetsLoaded || !IsControllerAlive)
			{
				Complete(Evtero.Unit.Nothing);
				return;
			}

			var registrationInfoPopup = await CreateRegistrationInfoPopup();
			if (!IsControllerAlive || registrationInfoPopup == null)
			{
				Complete(Evtero.Unit.Nothing);
				return;
			}

			var result = await this.ShowPopup(registrationInfoPopup);
			// The details popup follows only when the first popup completed with OpenDetails and
			// the controller is still alive. Connect or any other result goes straight to
			// Complete.
			if (result.IsCompleted && IsControllerAlive && result.Result.Equals(RegistrationInfoPopupResult.OpenDetails))
			{
				await CreateAndShowRegistrationInfoDetailsPopup();
			}
			Complete(Evtero.Unit.Nothing);
		}

		private async Task CreateAndShowRegistrationInfoDetailsPopup()
		{
			var detailsPopup = await UIFactory.CreateAndInitializeAsync<RegistrationInfoDetailsPopup>(StopToken);

			if (!IsControllerAlive)
			{
				return;
			}

			BindLoginHandlerForOpenDetailsPopup(detailsPopup);

			await this.CreateAndShowPopup(OverlayFactory, () => detailsPopup);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}
	}
}
