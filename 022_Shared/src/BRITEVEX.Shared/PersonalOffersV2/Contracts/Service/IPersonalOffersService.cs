using System.Threading.Tasks;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Model;

namespace BRITEVEX.Shared.PersonalOffersV2.Contracts.Service
{
    // The personal offers V2 generation's service contract, under IPersonalOffersV2Service: the active offer as the
    // older PersonalOffer (PersonalOfferV2 is one), as PersonalOffersV2Service and its stub implement it.
    public interface IPersonalOffersService
    {
        /// <summary>Do not use in new code: the V2 service's ActiveOfferV2 is the same offer.</summary>
        PersonalOffer ActiveOffer { get; }

        Task ReloadActiveOffer();

        Task<bool> TriggerOffer(TriggerType triggerType);

        /// <summary>Asks the offer's button to show the active offer; true when there is one.</summary>
        Task<bool> RequestShowActiveOfferAsync();
    }
}
