/*
 * Triggers the Blast feature offer from the message center whenever a BlastOffer message is acted
 * on. There is no feature flag or active offer check. Execute builds the request from fixed
 * values, passes the controller's stop token to the feature offer service, awaits the trigger, and
 * returns the default result.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings

	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.FeatureOffer.API;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.Shared.UserMessages;

	#endregion

	public class OpenBlastOfferUserAction : UserActionBase
	{
		#region Fields

		private readonly IFeatureOfferService _featureOfferService;

		#endregion

		#region Constructors

		public OpenBlastOfferUserAction(IFeatureOfferService featureOfferService)
		{
			this._featureOfferService = featureOfferService;
		}

		#endregion

		#region Overrides of UserActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return message.Data.Action == MessageAction.BlastOffer;
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
		{
			var feature = new FeatureOfferData(
				FeatureOfferTrigger.MessageCenter,
				FeatureOfferType.Blast,
				-1,
				FeatureOfferDisplayType.None,
				string.Empty,
				-1);


			await this._featureOfferService.Trigger(feature, controller.StopToken);

			return ActionResult.Default;
		}
		#endregion
	}
}
