/*
 * Handles OpenSlotoTalesMap messages by awaiting SlotoTalesOpenBoardCommand from the command
 * factory and then returning the default result. No feature check applies.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.SlotoTales.Command;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	public class OpenSlotoTalesMapUserAction: UserActionBase
	{
		private readonly CommandFactory _commandFactory;

		public OpenSlotoTalesMapUserAction(
			CommandFactory commandFactory
		)
		{
			_commandFactory = commandFactory;
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message,
			ActionSource source)
		{
			// Passes a null view context, whereas the challenges action creates a child context.
			await _commandFactory.Get<SlotoTalesOpenBoardCommand>().Execute(controller, viewContext: null);

			return ActionResult.Default;
		}

		public override bool CanExecute(UserMessageModel message)
		{
			return message.Data.Action == MessageAction.OpenSlotoTalesMap;
		}
	}
}
