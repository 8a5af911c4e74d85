/*
 * Implements IPersonalOffersService with no offers. Queries return false or
 * PersonalOfferModel.Empty, triggers return false, purchases return -1, and each async call
 * completes at once.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class PersonalOffersServiceStub : IPersonalOffersService
    {
        /// <summary>
        /// Both accessors ignore the handler, so subscribing has no effect and the event is never
        /// raised.
        /// </summary>
        public event Func<Task> ShowActiveOfferRequested
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Declared to satisfy the interface; nothing in this class raises it.
        /// </summary>
        public event Action<PersonalOfferModel[]> ActiveOffersChanged;
        public Task<string> CancelTakeOrLeaveOffer(string offerId)
        {
            return Task.FromResult(string.Empty);
        }

        public bool TryGetActiveOfferByType(PersonalOfferType type, out PersonalOfferModel offer)
        {
            offer = PersonalOfferModel.Empty;
            return false;
        }

        public bool TryGetActiveOfferByTemplateId(string templateId, out PersonalOfferModel offer)
        {
            offer = PersonalOfferModel.Empty;
            return false;
        }

        public Task<PersonalOfferModel> GetActiveOffer()
        {
            return Task.FromResult(PersonalOfferModel.Empty);
        }

        /// <summary>
        /// Returns -1 for any arguments.
        /// </summary>
        public Task<long> Purchase(long attributeId, string offerId, int transactionSourceType)
        {
            return Task.FromResult(-1L);
        }

        public void ResetActiveOffer()
        {
        }

        public PersonalOfferModel ActiveOffer => PersonalOfferModel.Empty;
        public Task ReloadActiveOffer()
        {
            // Task.FromResult(0) serves as an already completed Task.
            return Task.FromResult(0);
        }

        public Task<bool> TriggerOfferByTemplateId(string templateId)
        {
            return Task.FromResult(false);
        }

        public Task RequestShowActiveOfferAsync() => TaskUtils.CompletedTask;

        public Task<bool> TriggerOffer(TriggerType triggerType)
        {
            return Task.FromResult(false);
        }
    }
}
