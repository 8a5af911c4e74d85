using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureOffer.API {
    public interface IFeatureOfferService {
        Task Trigger(FeatureOfferData data, CancellationToken stopToken = default);

        // The trigger as OpenPaymentPageCommandBase names it: the offer of that type by that trigger, with no payment page,
        // display type, offer id or transaction source of its own.
        Task Trigger(FeatureOfferTrigger trigger, FeatureOfferType offerType, CancellationToken stopToken = default)
        {
            return Trigger(new FeatureOfferData(trigger, offerType), stopToken);
        }
    }
}
