/*
 * Opens the invite friends popup for a FriendsSocialLogin message, but only once the PublishToFeed
 * social permission is in place. Execute runs CheckAndAquirePermissionCommand with a short reason
 * text. If the command returns true, Execute creates an InviteFriendsPopupController as a child of
 * the calling controller, using the controller and overlay factories.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;
	using SYDENOR.Common.View;

	using BRITEVEX.AutofacExtensions.Controllers;
	using BRITEVEX.AutofacExtensions.Factories;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.Shared.Friends;
	using BRITEVEX.Shared.SocialNetwork;
	using BRITEVEX.Shared.UserMessages;

	using SocialNetwork.Permissions;

	#endregion

	public class InviteFriendsUserAction : UserActionBase
	{
		#region Fields

		private readonly ControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly CommandFactory _commandFactory;

		#endregion

		#region Constructors

		public InviteFriendsUserAction(
			ControllerFactory controllerFactory,
			IOverlayFactory overlayFactory,
			CommandFactory commandFactory)
		{
			this._controllerFactory = controllerFactory;
			this._overlayFactory = overlayFactory;
			this._commandFactory = commandFactory;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.FriendsSocialLogin == message.Data.Action;
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
		{
			// When the permission command returns false, the popup is not created; the default
			// result is returned in either case, so callers cannot tell the two outcomes apart.
			if (await this._commandFactory.Get<CheckAndAquirePermissionCommand>()
				.Execute(controller, Permission.PublishToFeed, "invite friends"))
			{
				await controller.CreateAndAddController<InviteFriendsPopupController, string[]>(
					this._controllerFactory, this._overlayFactory);
			}

			return ActionResult.Default;
		}
		#endregion
	}
}
