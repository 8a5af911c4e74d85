/*
 * Handles OpenSecondCurrency messages by triggering a cash-gift feature offer through the feature
 * offer service, provided the SecondCurrency segment feature is enabled. The trigger is awaited
 * with the controller's stop token. With the feature off, nothing is triggered and the default
 * result is returned.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.FeatureOffer.API;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenSecondCurrencyUserAction : UserActionBase
    {
        private readonly IFeatureOfferService _featureOfferService;
        private readonly IFeatureProvider _featureProvider;

        public OpenSecondCurrencyUserAction(IFeatureProvider featureProvider, IFeatureOfferService featureOfferService)
        {
            _featureProvider = featureProvider;
            _featureOfferService = featureOfferService;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenSecondCurrency == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.SecondCurrency))
            {
                // Every argument is fixed: the InApp trigger, the CashGift type, -1, the default
                // display type and an empty string. Nothing from the message feeds this offer.
                var data = new FeatureOfferData(FeatureOfferTrigger.InApp, FeatureOfferType.CashGift, -1, FeatureOfferDisplayType.Default, "");
                await _featureOfferService.Trigger(data, controller.StopToken);
            }
            
            return ActionResult.Default;
        }
    }
}
