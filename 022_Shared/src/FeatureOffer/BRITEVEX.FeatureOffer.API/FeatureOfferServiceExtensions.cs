using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureOffer.API
{
    // Another version's form of Trigger, the offer's fields one by one (PersonalOfferButtonController's decoy offer).
    public static class FeatureOfferServiceExtensions
    {
        public static Task Trigger(this IFeatureOfferService featureOfferService, FeatureOfferTrigger trigger,
            FeatureOfferType offerType, string offerId, int paymentPageId, CancellationToken stopToken = default)
        {
            var data = new FeatureOfferData(trigger, offerType, paymentPageId, FeatureOfferDisplayType.Undefined,
                offerId ?? string.Empty);
            return featureOfferService.Trigger(data, stopToken);
        }
    }
}
