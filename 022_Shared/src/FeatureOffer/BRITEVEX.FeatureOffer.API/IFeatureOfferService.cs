/*
 * Starts a feature offer from offer data, with an optional stop token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureOffer.API {
    public interface IFeatureOfferService {
        Task Trigger(FeatureOfferData data, CancellationToken stopToken = default);

        /// <summary>
        /// Default interface method that wraps the trigger and offer type in new FeatureOfferData
        /// and forwards the token, so implementers only need to write the data overload.
        /// </summary>
        Task Trigger(FeatureOfferTrigger trigger, FeatureOfferType offerType, CancellationToken stopToken = default)
        {
            return Trigger(new FeatureOfferData(trigger, offerType), stopToken);
        }
    }
}
