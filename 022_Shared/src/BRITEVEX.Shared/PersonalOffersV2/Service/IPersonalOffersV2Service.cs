/*
 * Service contract for personal offers v2. It exposes the active offer, raises ActiveOfferChanged,
 * and offers a Task-returning show-request event.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using IPersonalOffersService = BRITEVEX.Shared.PersonalOffersV2.Contracts.Service.IPersonalOffersService;

namespace BRITEVEX.Shared.PersonalOffersV2.Service
{
    /// <summary>
    /// IPersonalOffersService here is the alias for the V2 Contracts interface, not the one in the
    /// imported PersonalOffers.API namespace.
    /// </summary>
    public interface IPersonalOffersV2Service : IPersonalOffersService
    {
        event Action<PersonalOfferV2> ActiveOfferChanged;

        event Func<Unit, Task> ShowActiveOfferRequested;

        PersonalOfferV2 ActiveOfferV2 { get; }

        Task<PersonalOfferV2> GetActiveOffer();

        Task<string> CancelTakeOrLeaveOffer();

        Task<long> Purchase(int attributeId);

        Task<Stream> GetOfferAssets(long linkId);
    }
}
