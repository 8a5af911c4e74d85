/*
 * Runs a registration reminder flow. A loading overlay stays up while the "reminder_popups" remote
 * assets are fetched, then a standalone-mode popup is shown, and choosing details opens a second,
 * details popup. Before each popup is shown, a BoundLoginController is built on a child view
 * context, given the popup view as "coupons" data, added under the caller's controller and set to
 * close that popup once login completes. The two controller fields hold only the most recently
 * bound controllers and are replaced on each call.
 */
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Views;
using SM.RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.SocialLogin.API.Controller;

namespace BRITEVEX.Shared
{
	// Дополнительный промпт о подключении к соц.сети, связанный с проведением активности
	public class ConnectToSocialNetworkCommand
	{
		private BoundLoginController _reminderForStandalonePopupController;
		private BoundLoginController _reminderAfterDetailsLoginController;

		private readonly IOverlayFactory _overlayFactory;
		private readonly UIFactory _uiFactory;

		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly ControllerFactory _controllerContext;

		public ConnectToSocialNetworkCommand(IOverlayFactory overlayFactory, UIFactory uiFactory, IRemoteAssetsHandler assetsHandler, ControllerFactory controllerContext)
		{
			_overlayFactory = overlayFactory;
			_uiFactory = uiFactory;
			_assetsHandler = assetsHandler;
			_controllerContext = controllerContext;
		}
		

		/// <summary>
		/// Returns false on every path, including a failed asset load, a cancelled popup and the
		/// details popup closing.
		/// </summary>
		public async Task<bool> Execute(ControllerBase controller, bool silent = true)
		{
			// Declared outside the overlay scope so the popup outlives it: the overlay is disposed
			// before the popup is shown.
			CollectInStandaloneModePopup registrationInfoPopup;

			using (_overlayFactory.Show(controller.ViewContext))
			{
				var prefabsLoaded = await _assetsHandler.RequestAndWait("reminder_popups", controller.StopToken, controller.ViewContext, _overlayFactory);

				// A failed asset load ends the flow before any popup or login controller is
				// created.
				if (!prefabsLoaded)
				{
					return false;
				}

				registrationInfoPopup = _uiFactory.CreateAndInitialize<CollectInStandaloneModePopup>();
				// Bound before the popup is shown so that a login finishing while the popup is
				// open can close it.
				BindLoginActionsInStandalonePopup(registrationInfoPopup, controller);
			}

			using (registrationInfoPopup)
			{
				var r = await controller.ViewContext.Show<RegistrationInfoPopupResult>(registrationInfoPopup, controller.StopToken);

				// A cancelled show, such as one stopped through the caller's StopToken, ends the
				// flow with false.
				if (r.IsCancelled)
				{
					return false;
				}

				// A non-cancelled result other than OpenDetails falls through to the final return
				// without showing the details popup.
				if (r.Result.Equals(RegistrationInfoPopupResult.OpenDetails))
				{
					var registrationInfoDetailsPopup = _uiFactory.CreateAndInitialize<RegistrationInfoDetailsPopup>();
					BindLoginActionsInDetailsPopup(registrationInfoDetailsPopup, controller);

					using (registrationInfoDetailsPopup)
					{
						await controller.ViewContext.Show(registrationInfoDetailsPopup, controller.StopToken);
						return false;
					}
				}
			}

			return false;
		}

		private void BindLoginActionsInStandalonePopup(CollectInStandaloneModePopup popup, ControllerBase controller)
		{
			// The child view context and the popup view passed as "coupons" tie this login
			// controller to the popup, and adding it under the caller's controller attaches it
			// there rather than to this command.
			_reminderForStandalonePopupController = _controllerContext
				.CreateEx<BoundLoginController>()
				.WithContext(controller.ViewContext.CreateChild())
				.Set(c => { c.SetData("coupons", popup.View); })
				.Build();

			_reminderForStandalonePopupController.OnLoginCompleted = () => popup.CloseAfterConnected();

			controller.AddController(_reminderForStandalonePopupController);
		}

		private void BindLoginActionsInDetailsPopup(RegistrationInfoDetailsPopup registrationInfoPopup, ControllerBase controller)
		{
			_reminderAfterDetailsLoginController = _controllerContext
				.CreateEx<BoundLoginController>()
				.WithContext(controller.ViewContext.CreateChild())
				.Set(c => { c.SetData("coupons", registrationInfoPopup.View);})
				.Build();

			_reminderAfterDetailsLoginController.OnLoginCompleted = () => registrationInfoPopup.CloseAfterConnected();

			controller.AddController(_reminderAfterDetailsLoginController);
		}
	}
}
