/*
 * Shows the decoy offer from the message center when an OpenDecoyOffer message is acted on and the
 * player's active personal offer is of the decoy type. Execute awaits the active offer and returns
 * early if the controller was stopped meanwhile. It then triggers a DecoyOffer feature offer that
 * carries that offer's payment page id.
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

	using BRITEVEX.PersonalOffers.API.Model;
	using BRITEVEX.PersonalOffers.API.Service;

	#endregion

	public class OpenDecoyOfferUserAction : UserActionBase
	{
		#region Fields

		private readonly IFeatureOfferService _featureOfferService;
		private readonly IPersonalOffersService _personalOfferService;

		#endregion

		#region Constructors

		public OpenDecoyOfferUserAction(
			IFeatureOfferService featureOfferService,
			IPersonalOffersService personalOfferService)
		{
			this._featureOfferService = featureOfferService;
			this._personalOfferService = personalOfferService;
		}

		#endregion

		#region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
			return message.Data.Action == MessageAction.OpenDecoyOffer;
		}

		public override async Task<ActionResult> Execute(
			IControllerBase controller,
			UserMessageModel message,
			ActionSource source)
		{
			var offer = await this._personalOfferService.GetActiveOffer();
			// Checked after the await because the controller can be stopped while the offer is
			// loading, and no offer should be triggered after that.
			if (controller.StopToken.IsCancellationRequested)
			{
				return ActionResult.Default;
			}

			// A missing offer, or one of another type such as a double offer, triggers nothing;
			// the default result is returned in all cases.
			if (offer != null && offer.OfferTypeId == PersonalOfferType.DecoyOffer)
			{
				var feature = new FeatureOfferData(
					FeatureOfferTrigger.MessageCenter,
					FeatureOfferType.DecoyOffer,
					offer.PaymentPageId,
					FeatureOfferDisplayType.None,
					string.Empty,
					-1);

				await this._featureOfferService.Trigger(feature, controller.StopToken);
			}

			return ActionResult.Default;
		}
		#endregion
	}
}
