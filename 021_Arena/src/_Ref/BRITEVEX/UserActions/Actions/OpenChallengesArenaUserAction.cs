/*
 * Handles both challenges arena actions, with and without the room list. While the
 * ChallengesArenaButton feature is enabled, it runs ChallengesOpenArenaCommand from the command
 * factory under the controller's stop token and a new child view context. In every case it returns
 * the default result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Challenges.Command;
using BRITEVEX.Contracts.Features;
using BRITEVEX.InApp.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	public class OpenChallengesArenaUserAction: UserActionBase
	{
		private readonly IFeatureProvider _featureProvider;
		private readonly CommandFactory _commandFactory;

		public OpenChallengesArenaUserAction(IFeatureProvider featureProvider, CommandFactory commandFactory)
		{
			_featureProvider = featureProvider;
			_commandFactory = commandFactory;
		}

		public override bool CanExecute(UserMessageModel message)
		{
			return 
				MessageAction.OpenChallengesArena == message.Data.Action ||
				MessageAction.OpenChallengesArenaAndOpenRoomList == message.Data.Action;
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
		{
			if (_featureProvider.IsSegmentIdEnabled(GameFeature.ChallengesArenaButton))
			{
				// A Popup source maps to PopupBuilder, and every other source to ABMessage.
				var openSource = source == ActionSource.Popup ? FeatureOpenSourceType.PopupBuilder : FeatureOpenSourceType.ABMessage;
				// OpenChallengesArenaAndOpenRoomList gives true; OpenChallengesArena gives false.
				var openRoomList = message.Data.Action == MessageAction.OpenChallengesArenaAndOpenRoomList;
				await _commandFactory
					.Get<ChallengesOpenArenaCommand>()
					.Execute(controller, controller.ViewContext.CreateChild(), controller.StopToken, openSource, openRoomList);
			}
			return ActionResult.Default;
		}
		
	}
}
