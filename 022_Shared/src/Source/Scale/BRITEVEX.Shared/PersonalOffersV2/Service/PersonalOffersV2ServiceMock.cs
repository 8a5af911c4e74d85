/*
 * No-op implementation of the version-2 offers service. It never holds an offer, ignores handlers
 * added to ShowActiveOfferRequested and never raises ActiveOfferChanged. Each call returns an
 * already completed task with an empty, false or negative result. Purchase returns -1, the same
 * value the real service returns on a recoverable failure. GetOfferAssets returns an empty stream
 * rather than null.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffersV2.Contracts.Service;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using IPersonalOffersService = BRITEVEX.Shared.PersonalOffersV2.Contracts.Service.IPersonalOffersService;
using PersonalOffer = BRITEVEX.Shared.PersonalOffers.Model.PersonalOffer;

namespace BRITEVEX.Shared.PersonalOffersV2.Service
{
    public class PersonalOffersV2ServiceStub : IPersonalOffersV2Service
    {
        public event Func<Unit, Task> ShowActiveOfferRequested
        {
            add { }
            remove { }
        }

        /// <summary>
        /// This public property is separate from the explicit interface property below; both return
        /// null.
        /// </summary>
        public PersonalOfferV2 ActiveOffer
        {
            get { return null; }
        }

        public PersonalOfferV2 ActiveOfferV2
        {
            get { return null; }
        }

        PersonalOffer IPersonalOffersService.ActiveOffer
        {
            get { return null; }
        }

        public event Action<PersonalOfferV2> ActiveOfferChanged;

        public Task<string> CancelTakeOrLeaveOffer()
        {
            return Task.FromResult(string.Empty);
        }

        public Task<PersonalOfferV2> GetActiveOffer()
        {
            return Task.FromResult(default(PersonalOfferV2));
        }

        public Task<long> Purchase(int attributeId)
        {
            return Task.FromResult(-1L);
        }

        public Task<Stream> GetOfferAssets(long linkId)
        {
            return Task.FromResult(Stream.Null);
        }

        public Task ReloadActiveOffer()
        {
            return Task.FromResult(0);
        }

        public Task<bool> RequestShowActiveOfferAsync()
        {
            return Task.FromResult(false);
        }

        public Task<bool> TriggerOffer(TriggerType triggerType)
        {
            return Task.FromResult(false);
        }
    }
}
