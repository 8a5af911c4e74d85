/*
 * Triggers the HoHints feature offer from the message center when a HoHintsOffer message is acted
 * on. The HoHintsButton segment check sits in Execute rather than CanExecute. As a result, this
 * action still claims the message when the feature is off, and Execute then only returns the
 * default result.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions {
    using System.Threading.Tasks;

    using SYDENOR.Common.Controllers.Infra;

    using BRITEVEX.FeatureOffer.API;
    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.InApp.API.UserMessages;
    using SM.Segmentation.API;
    using BRITEVEX.Shared.UserMessages;

    public class OpenHoHintsOfferUserAction : UserActionBase {

        #region Fields

        private readonly IFeatureProvider _featureProvider;
        private readonly IFeatureOfferService _offerService;

        #endregion

        #region Constructors

        public OpenHoHintsOfferUserAction(
            IFeatureProvider featureProvider,
            IFeatureOfferService offerService) {
            this._featureProvider = featureProvider;
            this._offerService = offerService;
        }

        #endregion

        #region Overrides of ActionBase

        public override bool CanExecute(UserMessageModel message) {
            return MessageAction.HoHintsOffer == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source) {
            if (this._featureProvider.IsSegmentIdEnabled(GameFeature.HoHintsButton)) {
                // The offer request is built entirely from fixed values, with no payment page
                // lookup; the only data taken from the controller is its stop token, which is
                // handed to the trigger.
                var feature = new FeatureOfferData(
                    FeatureOfferTrigger.MessageCenter,
                    FeatureOfferType.HoHints,
                    -1,
                    FeatureOfferDisplayType.None,
                    string.Empty,
                    -1);

                await this._offerService.Trigger(feature, controller.StopToken);
            }

            return ActionResult.Default;
        }
        #endregion
    }
}
