/*
 * Handles a DoubleOffer message by loading the player's active personal offer and, if it is a
 * double offer, triggering the matching feature offer from the message center. CanExecute checks
 * only the message action. Execute fetches the offer, returns early if the controller was stopped
 * during the wait, and then passes the offer's payment page id into the feature offer request. The
 * default result is returned whether or not an offer was triggered.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    using BRITEVEX.FeatureOffer.API;
    using BRITEVEX.PersonalOffers.API.Model;
    using BRITEVEX.PersonalOffers.API.Service;
    using BRITEVEX.InApp.API.UserMessages;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.Shared.UserMessages;

    public class OpenDoubleOfferUserAction : UserActionBase {

        #region Fields

        private readonly IFeatureOfferService _featureOfferService;
        private readonly IPersonalOffersService _personalOfferService;

        #endregion

        #region Constructors

        public OpenDoubleOfferUserAction(
            IFeatureOfferService featureOfferService,
            IPersonalOffersService personalOfferService) {
            this._featureOfferService = featureOfferService;
            this._personalOfferService = personalOfferService;
        }

        #endregion

        #region Overrides of ActionBase

        public override bool CanExecute(UserMessageModel message) {
            return message.Data.Action == MessageAction.DoubleOffer;
        }

        public override async Task<ActionResult> Execute(
            IControllerBase controller,
            UserMessageModel message,
            ActionSource source) {
            var offer = await this._personalOfferService.GetActiveOffer();
            // The offer is loaded asynchronously, so the controller may have been stopped
            // meanwhile; this check stops an offer being triggered for a stopped controller.
            if (controller.StopToken.IsCancellationRequested) {
                return ActionResult.Default;
            }

            // A null offer, or an active offer of another type such as a decoy offer, triggers
            // nothing.
            if (offer != null && offer.OfferTypeId == PersonalOfferType.DoubleOffer) {
                var feature = new FeatureOfferData(
                    FeatureOfferTrigger.MessageCenter,
                    FeatureOfferType.DoubleOffer,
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
