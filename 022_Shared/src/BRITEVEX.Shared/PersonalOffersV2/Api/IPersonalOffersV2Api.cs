/*
 * Client calls for personal offers v2: fetch, cancel, purchase by attribute id, trigger by id, and
 * subscribe to active-offer changes, which returns an IDisposable.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.PersonalOffersV2.Model;

namespace BRITEVEX.Shared.PersonalOffersV2.Api
{
    public interface IPersonalOffersV2Api
    {
        Task<PersonalOfferV2> GetPersonalOffer();

        Task<string> CancelTakeOrLeaveOffer();

        Task<long> Purchase(int attributeId);

        Task<PersonalOfferV2> Trigger(int triggerId);

        Task<IDisposable> SubscribeActiveOfferChangedMessage(Func<PersonalOfferV2, Task> handler);
    }
}
