/*
 * Personal offers contract: initial data, a check for an active offer, and reporting a triggered
 * event with its offer ids, each wrapped in UniformResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.API
{
    public interface IPersonalOffersServiceApi
    {
        Task<UniformResponse<GetInitialDataResponse>> GetPersonalOffersInitialData();

        Task<UniformResponse<GameOfferResponse>> CheckActiveOffer();

        Task<UniformResponse<GameOfferResponse>> HandleTriggeredEvent(TriggerType triggerType, IEnumerable<long> offerIds);
    }
}
