/*
 * Makes sure a social permission is granted before a feature goes on, and returns whether it is.
 * Execute returns false at once when the current login mode needs no permissions. Otherwise it
 * checks the permission under a loading overlay and, if the permission is missing, opens an
 * AcquireFriendPermissionController with the invite-friends popup and waits for its result.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Friends.UI;
using SocialNetwork.Permissions;

namespace BRITEVEX.Shared.SocialNetwork
{
	using InviteYourFriendsPopup = BRITEVEX.Shared.Friends.UI.V3.InviteYourFriendsPopup;

	public class CheckAndAquirePermissionCommand
	{
		private readonly IPermissionsManager _permissionsManager;
		private readonly IOverlayFactory _overlayFactory;
		private readonly ControllerFactory _controllerFactory;
		private readonly ILoginModeProvider _loginModeProvider;

		public CheckAndAquirePermissionCommand(IPermissionsManager permissionsManager, 
			IOverlayFactory overlayFactory, 
			ControllerFactory controllerFactory, 
			ILoginModeProvider loginModeProvider)
		{
			_permissionsManager = permissionsManager;
			_overlayFactory = overlayFactory;
			_controllerFactory = controllerFactory;
			_loginModeProvider = loginModeProvider;
		}

		public async Task<bool> Execute(IControllerBase controller, Permission permission, string source = "invite friends")
		{
			if (!_loginModeProvider.Current.RequiresPermissions)
			{
				Log.Info(LogCategory.Social | LogCategory.Feature, "Permissions request are not supported by current login mode.");
				return false;
			}
			
			bool hasPermission;
			// The overlay is disposed as soon as the check finishes, before the popup controller
			// starts.
			using (_overlayFactory.Show(controller.ViewContext))
			{
				hasPermission = await _permissionsManager.HasPermissionAsync(permission);
			}

			if (hasPermission)
			{
				return true;
			}

			// The popup's OnNextClick event is wired as the controller's trigger. The source value
			// flows on as the permission request's source and defaults here to "invite friends".
			var result = await controller.CreateAndAddController<AcquireFriendPermissionController<InviteYourFriendsPopup, Unit>, AcquireFrindPermissionResult>(_controllerFactory,
				_overlayFactory, c =>
				{
					c.Subscribe = (p, e) => p.OnNextClick += e;
					c.Unsubscribe = (p, e) => p.OnNextClick -= e;
					c.Source = source;
				});

			// A Cancel result, a Denied result or an uncompleted result all give false.
			return result.IsCompleted && AcquireFrindPermissionResult.Accept == result.Result;
		}

		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CheckAndAquirePermissionCommand");
	}
}
