/*
 * Starts a Facebook login when a FacebookConnect message is acted on and the session's login mode
 * supports it. Execute delegates to LoginToFacebook, which sends a social login command naming
 * AuthenticatedRootController as the parent and in_app as the source. A per-instance flag stops a
 * second request from starting another login while one is still awaited.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.Contracts.Session;
	using BRITEVEX.EventBusExtensions.Commands;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.SocialLogin.API.Command;
	using BRITEVEX.Shared.UserMessages;

	using SocialNetwork.Features;

	#endregion

	public class FacebookConnectUserAction : UserActionBase
	{
		#region Constants

		private const string ParentName = "AuthenticatedRootController";
		private const string InAppSource = "in_app";

		#endregion

		#region Fields

		private readonly IGameSession _gameSession;
		private readonly GenericCommandProxy _commandProxy;
		/// <summary>
		/// True only while a login command is being awaited; it is cleared in a finally block so
		/// that a failed or cancelled login does not block later attempts.
		/// </summary>
		private bool _isFacebookLoginProcess;

		#endregion

		#region Constructors

		public FacebookConnectUserAction(IGameSession gameSession, GenericCommandProxy commandProxy)
		{
			this._gameSession = gameSession;
			this._commandProxy = commandProxy;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.FacebookConnect == message.Data.Action && this._gameSession.LoginMode.SupportsFbConnect;
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
		{
			await this.LoginToFacebook(controller);

			return ActionResult.Default;
		}

		#endregion

		private async Task LoginToFacebook(IControllerBase controller)
		{
			// A repeated call during a login returns at once, so that caller's await finishes
			// before the first login does.
			if (this._isFacebookLoginProcess)
			{
				return;
			}

			this._isFacebookLoginProcess = true;

			try
			{
				await this._commandProxy.Execute<SocialNetworkUser, SocialLoginParams>(
					"BRITEVEX.SocialLogin",
					"LoginToFacebook",
					new SocialLoginParams(ParentName, InAppSource));
			}
			finally
			{
				this._isFacebookLoginProcess = false;
			}
		}
	}
}
