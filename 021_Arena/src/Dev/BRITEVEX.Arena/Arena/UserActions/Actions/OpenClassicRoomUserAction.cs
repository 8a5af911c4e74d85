/*
 * Navigates to the classic room for an OpenClassicRoom message by dispatching a bubbling
 * OpenClassicRoomEvent from the calling controller, but only when the ClassicRoomInApp segment
 * feature is on.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;
	using Core.Controllers.Infra.Events;

	using BRITEVEX.InApp.API.Model;
	using SM.Segmentation.API;
	using BRITEVEX.Shared.Navigation.Events;
	using BRITEVEX.Shared.UserMessages;

	#endregion

	public class OpenClassicRoomUserAction : UserActionBase
	{
		#region Fields

		private readonly IFeatureProvider _featureProvider;

		#endregion

		#region Constructors

		public OpenClassicRoomUserAction(IFeatureProvider featureProvider)
		{
			this._featureProvider = featureProvider;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.OpenClassicRoom == message.Data.Action;
		}

		public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, BRITEVEX.InApp.API.UserMessages.ActionSource source)
		{
			// Only this branch reports PageOpened. With the feature off, nothing is dispatched and
			// the default result comes back, even though CanExecute already accepted the message.
			if (this._featureProvider.IsSegmentIdEnabled(GameFeature.ClassicRoomInApp))
			{
				controller.DispatchBubblingEvent(new OpenClassicRoomEvent());

				return Task.FromResult(
					new ActionResult
					{
						Type = ActionResultType.PageOpened
					});
			}

			return Task.FromResult(ActionResult.Default);
		}

		#endregion
	}
}
