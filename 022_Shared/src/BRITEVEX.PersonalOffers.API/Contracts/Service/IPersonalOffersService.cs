/*
 * Contract for the personal offers service. It exposes the active offer with an ActiveOfferChanged
 * event, plus asynchronous calls to reload, trigger, show, cancel and purchase offers and to fetch
 * offer assets as a stream.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Evtero;

using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.PersonalOffers.API.Contracts.Service
{
    public interface IPersonalOffersService
    {
        event Func<Unit, Task> ShowActiveOfferRequested;
        event Action<IPersonalOfferModel> ActiveOfferChanged;

        IPersonalOfferModel ActiveOffer { get; }

        Task<IPersonalOfferModel> GetActiveOffer();

        Task ReloadActiveOffer();

        Task<bool> TriggerOffer(TriggerType triggerType);

        Task RequestShowActiveOfferAsync();

        Task<string> CancelTakeOrLeaveOffer();

        Task<long> Purchase(long attributeId);

        Task<Stream> GetOfferAssets(long linkId);
    }
}
