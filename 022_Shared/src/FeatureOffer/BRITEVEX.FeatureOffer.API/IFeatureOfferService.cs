using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.FeatureOffer.API {
    public interface IFeatureOfferService {
        Task Trigger(FeatureOfferData data, CancellationToken stopToken = default);
    }
}
