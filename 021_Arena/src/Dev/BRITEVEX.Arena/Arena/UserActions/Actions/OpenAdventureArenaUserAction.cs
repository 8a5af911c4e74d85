/*
 * Opens the adventure map for an AdventureOpenButton message by publishing a simple event bus
 * message addressed by module and message name. The AdventuresOpenButtonInApp segment check is
 * inside Execute, so with the feature off the message is still claimed but nothing is published.
 * Execute runs synchronously and returns an already completed default result.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using EventBus;
	using EventBus.Extensions;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.InApp.API.Model;
	using SM.Segmentation.API;
	using BRITEVEX.Shared.UserMessages;

	#endregion

	public class OpenAdventureArenaUserAction : UserActionBase
	{
		#region Fields

		private readonly IFeatureProvider _featureProvider;
		private readonly IEventBusPublisher _publisher;

		#endregion

		#region Constructors

		public OpenAdventureArenaUserAction(IFeatureProvider featureProvider, IEventBusPublisher publisher)
		{
			this._featureProvider = featureProvider;
			this._publisher = publisher;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return MessageAction.AdventureOpenButton == message.Data.Action;
		}

		public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, BRITEVEX.InApp.API.UserMessages.ActionSource source)
		{
			if (this._featureProvider.IsSegmentIdEnabled(GameFeature.AdventuresOpenButtonInApp))
			{
				this._publisher.PublishSimple(
					"BRITEVEX.Adventures",
					"OpenAdventureMap");
			}

			return Task.FromResult(ActionResult.Default);
		}

		#endregion
	}
}
