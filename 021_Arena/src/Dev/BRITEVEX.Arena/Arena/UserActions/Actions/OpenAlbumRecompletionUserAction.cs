/*
 * Opens album recompletion when an AlbumRecompletionOpen message is acted on. Execute first locks
 * the controller's view context, passing the stop token to the wait. It then sends the named
 * command with a context that holds the locked view and an Unknown source trigger.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.AlbumRecompletion.API;
	using BRITEVEX.EventBusExtensions.Commands;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.Shared.UserMessages;

	#endregion

	public class OpenAlbumRecompletionUserAction : UserActionBase
	{
		#region Fields

		private readonly GenericCommandProxy _commandProxy;

		#endregion

		#region Constructors

		public OpenAlbumRecompletionUserAction(GenericCommandProxy commandProxy)
		{
			this._commandProxy = commandProxy;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.AlbumRecompletionOpen == message.Data.Action;
		}

		public override async Task<ActionResult> Execute(
			IControllerBase controller,
			UserMessageModel message,
			ActionSource source)
		{
			// The using block releases the lock when the command finishes or throws, so the view
			// stays held for the whole time the command is awaited.
			using (var viewContext = await controller.ViewContext.Lock(controller.StopToken))
			{
				var context = new AlbumRecompletionContext(
					viewContext,
					AlbumRecompletionSourceTrigger.Unknown);

				await this._commandProxy.Execute(
					"BRITEVEX.AlbumRecompletion",
					"OpenAlbumRecompletion",
					context);
			}

			return ActionResult.Default;
		}

		#endregion
	}
}
