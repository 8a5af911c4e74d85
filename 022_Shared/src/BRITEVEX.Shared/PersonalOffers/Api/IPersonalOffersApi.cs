/*
 * Asynchronous client contract for personal offers: fetching or triggering an offer, purchasing,
 * cancelling a take-or-leave offer, and subscribing to offer messages. The generic methods need a
 * reference type as T.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.PersonalOffers.Model.Dto;

namespace BRITEVEX.Shared.PersonalOffers.Api
{
    public interface IPersonalOffersApi
    {
        Task<T> GetPersonalOffer<T>() where T : class;
        Task<string> CancelTakeOrLeaveOffer(string offerId);
        /// <summary>
        /// The offerId default of "" is compiled into each call site, so changing it only takes
        /// effect once the callers are rebuilt.
        /// </summary>
        Task<long> Purchase(long attributeId, int transactionSourceType, string offerId = "");
        Task<T> Trigger<T>(int triggerId) where T : class;
        Task<PersonalOffersDto> TriggerByTemplateId(string templateId);
        /// <summary>
        /// The interface has no unsubscribe method, so the returned IDisposable is the only handle
        /// on a subscription. Handlers return Task, so they can be async.
        /// </summary>
        Task<IDisposable> SubscribeActiveOfferChangedMessage<T>(Func<T, Task> handler);
        Task<IDisposable> SubscribeCheckActiveOfferMessage(Func<Task> handler);
    }
}
