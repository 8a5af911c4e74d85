/*
 * Service contract for the active personal offer: fetching, reloading, triggering, purchasing,
 * cancelling and resetting it, with events for offer-list changes and show requests.
 */
using BRITEVEX.PersonalOffers.API.Model;
using System;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PersonalOffers.API.Service
{
    public interface IPersonalOffersService
    {
        event Action<PersonalOfferModel[]> ActiveOffersChanged;
        PersonalOfferModel ActiveOffer { get; }

        /// <summary>
        /// Gets the active offer. First call can do IO operations, while waiting for result. 
        /// </summary>
        Task<PersonalOfferModel> GetActiveOffer();

        Task ReloadActiveOffer();

        Task<bool> TriggerOffer(TriggerType triggerType);
        Task<bool> TriggerOfferByTemplateId(string templateId);

        Task RequestShowActiveOfferAsync();

        /// <summary>
        /// Because this is a Func&lt;Task&gt; event, a plain invoke returns only the last handler's
        /// Task, so awaiting every handler means iterating the invocation list.
        /// </summary>
        event Func<Task> ShowActiveOfferRequested;

        Task<string> CancelTakeOrLeaveOffer(string offerId);

        Task<long> Purchase(long attributeId, string offerId, int transactionSourceType);

        void ResetActiveOffer();

        bool TryGetActiveOfferByType(PersonalOfferType type, out PersonalOfferModel offer);
        bool TryGetActiveOfferByTemplateId(string templateId, out PersonalOfferModel offer);
    }
}
