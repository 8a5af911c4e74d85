/*
 * Contract for reading and reloading the active personal offer, triggering offers by trigger type,
 * and asking for the active offer to be shown.
 */
using System.Threading.Tasks;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Model;

namespace BRITEVEX.Shared.PersonalOffersV2.Contracts.Service
{
    public interface IPersonalOffersService
    {
        PersonalOffer ActiveOffer { get; }

        Task ReloadActiveOffer();

        Task<bool> TriggerOffer(TriggerType triggerType);

        Task<bool> RequestShowActiveOfferAsync();
    }
}
