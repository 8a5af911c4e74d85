/*
 * Packs loose offer arguments into a FeatureOfferData with an Undefined display type and forwards
 * it to the service.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureOffer.API
{
    public static class FeatureOfferServiceExtensions
    {
        public static Task Trigger(this IFeatureOfferService featureOfferService, FeatureOfferTrigger trigger,
            FeatureOfferType offerType, string offerId, int paymentPageId, CancellationToken stopToken = default)
        {
            // A null offerId is sent as an empty string.
            var data = new FeatureOfferData(trigger, offerType, paymentPageId, FeatureOfferDisplayType.Undefined,
                offerId ?? string.Empty);
            return featureOfferService.Trigger(data, stopToken);
        }
    }
}
