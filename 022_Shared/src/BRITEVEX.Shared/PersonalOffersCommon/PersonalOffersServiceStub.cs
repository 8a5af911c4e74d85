/*
 * Stands in for the personal offers service when no offer backend is used. Every call returns at
 * once with a neutral value: an empty string, a null offer, -1 for a purchase, an empty stream or
 * false. Handlers added to ShowActiveOfferRequested are dropped, this class never raises
 * ActiveOfferChanged, and ActiveOffer stays null.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Core.Utils;

using Evtero;

using PaymentPageTemplate.API;

using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffersCommon
{
    public class PersonalOffersServiceStub : IPersonalOffersService
    {
        public event Func<Unit, Task> ShowActiveOfferRequested
        {
            add { }
            remove { }
        }
        public event Action<IPersonalOfferModel> ActiveOfferChanged;

        public Task<string> CancelTakeOrLeaveOffer()
        {
            return Task.FromResult(string.Empty);
        }

        public Task<IPersonalOfferModel> GetActiveOffer()
        {
            return Task.FromResult((IPersonalOfferModel)null);
        }

        public Task<long> Purchase(long attributeId)
        {
            // -1 matches the value the real service returns when a purchase fails with a
            // recoverable exception.
            return Task.FromResult(-1L);
        }

        public Task<Stream> GetOfferAssets(long linkId)
        {
            return Task.FromResult(Stream.Null);
        }

        public IPersonalOfferModel ActiveOffer { get; }
        public Task ReloadActiveOffer()
        {
            return Task.FromResult(0);
        }

        public Task RequestShowActiveOfferAsync()
        {
            return TaskUtils.CompletedTask;
        }

        public Task<bool> TriggerOffer(TriggerType triggerType)
        {
            return Task.FromResult(false);
        }
    }
}
