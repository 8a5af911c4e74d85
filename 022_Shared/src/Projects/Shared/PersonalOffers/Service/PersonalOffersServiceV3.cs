/*
 * Keeps an in-memory list of the player's personal offers, refreshed from the offers API, and
 * answers queries about which offer is active. GetActiveOffer, and the two subscribed messages
 * that call it, reconcile the fetched offers with the stored ones. The changed event is raised
 * only when an offer was added or dropped. TriggerOffer and TriggerOfferByTemplateId instead prune
 * expired offers and append offers whose ids are not yet stored. Lookups ignore expired offers,
 * prefer the highest Priority and fall back to the Empty sentinel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using Linq.Extras;
using SYDENOR.Common.Utils;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Api;
using BRITEVEX.Shared.PersonalOffers.Model.Dto;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class PersonalOffersServiceV3 : PersonalOffersService
    {
        /// <summary>
        /// Every method reads or writes this field. It is replaced with a new array rather than
        /// edited, except for purchase counts, which are copied into existing elements.
        /// </summary>
        private PersonalOfferModel[] _activeOffers = new PersonalOfferModel[0];

        public PersonalOffersServiceV3(
            IPersonalOffersApi offersApi,
            IExecutionStrategies executionStrategies,
            PersonalOffersModelBuilder modelBuilder) : base(offersApi, executionStrategies, modelBuilder)
        {
        }

        public override PersonalOfferModel ActiveOffer
        {
            get
            {
                // With no offers stored this skips the filter. With offers stored, the result can
                // still be Empty if no offer is unexpired and has a lobby indication.
                if (_activeOffers.Length == 0)
                {
                    return PersonalOfferModel.Empty;
                }

                return GetOfferToShow();
            }
        }

        public override bool TryGetActiveOfferByType(PersonalOfferType type, out PersonalOfferModel activeOffer)
        {
            // Among unexpired offers of this type, the highest Priority wins. On a tie,
            // OrderByDescending keeps the stored order, so the earlier offer is returned.
            activeOffer = _activeOffers
                .Where(o => o.OfferTypeId == type && !o.HasExpired)
                .OrderByDescending(o => o.Priority)
                .FirstOrDefault(PersonalOfferModel.Empty);

            // This is false exactly when nothing matched and the Empty sentinel was returned.
            return activeOffer != PersonalOfferModel.Empty;
        }

        public override bool TryGetActiveOfferByTemplateId(string templateId, out PersonalOfferModel offer)
        {
            offer = _activeOffers
                .Where(o => o.TemplateId == templateId && !o.HasExpired)
                .OrderByDescending(o => o.Priority)
                .FirstOrDefault(PersonalOfferModel.Empty);

            return offer != PersonalOfferModel.Empty;
        }

        protected override async void SubscribeMessaging(IPersonalOffersApi offersApi)
        {
            _subscriptionTokens = new[]
            {
                await offersApi.SubscribeActiveOfferChangedMessage<PersonalOffersDto>(offers => GetActiveOffer()),
                await offersApi.SubscribeCheckActiveOfferMessage(GetActiveOffer)
            };
        }

        public override async Task<PersonalOfferModel> GetActiveOffer()
        {
            var receivedDtos = await Exec
                .AsyncBlock(() => _offersApi.GetPersonalOffer<PersonalOffersDto[]>())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build().ConfigureAwait(false);

            // The stored list is updated before ActiveOffer is read below, so the returned offer
            // reflects this fetch.
            ActiveOffersResponseHandler(receivedDtos);

            return ActiveOffer;
        }

        public override async Task<bool> TriggerOffer(TriggerType triggerType)
        {
            var responseDtos = await Exec
                .AsyncBlock(() => _offersApi.Trigger<PersonalOffersDto[]>((int) triggerType))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build().ConfigureAwait(false);

            var offers = BuildActiveOffersModel(responseDtos);

            TriggerOfferHandler(offers);

            // This is true only when the server returned at least one offer and none built to
            // Empty. A null response builds an empty array and gives false.
            return offers.Length != 0 && !offers.Where(o => o == PersonalOfferModel.Empty).Any();
        }

        public override async Task<bool> TriggerOfferByTemplateId(string templateId)
        {
            var responseDto = await Exec
                .AsyncBlock(() => _offersApi.TriggerByTemplateId(templateId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build().ConfigureAwait(false);

            // A null response stops here, so no model is built from it.
            if(responseDto == null)
            {
                return false;
            }

            var receivedOfferModels = BuildActiveOffersModel(new[] {responseDto});

            TriggerOfferHandler(receivedOfferModels);

            return receivedOfferModels.Length != 0 && !receivedOfferModels.Where(o => o == PersonalOfferModel.Empty).Any();
        }

        public override void ResetActiveOffer()
        {
            _activeOffers = new PersonalOfferModel[0];
            // Listeners receive the same empty array instance that is now stored.
            RiseActiveOfferChangedEvent(_activeOffers);
        }

        private PersonalOfferModel[] BuildActiveOffersModel(PersonalOffersDto[] responseDtos)
        {
            // Offers are sorted by priority before building, so DTOs with priorities 1 and 3 yield
            // models in the order 3, 1.
            return responseDtos == null
                ? new PersonalOfferModel[0]
                : responseDtos
                    .OrderByDescending(o => o.offerPriority)
                    .Select(i => _modelBuilder.BuildPersonalOfferModel(i))
                    .ToArray();
        }

        private void ActiveOffersResponseHandler(PersonalOffersDto[] responseDtos)
        {
            var receivedOffers = BuildActiveOffersModel(responseDtos);

            // An empty or null response clears the whole stored list and raises the change event.
            if (receivedOffers.Length == 0)
            {
                ResetActiveOffer();
                return;
            }

            // This runs before the diff because Union below keeps the already stored instance when
            // the comparer finds two offers equal. The fresh purchase counts must therefore be
            // copied into those stored instances.
            CopyPurchaseCountToOffers(receivedOffers);

            // These are received offers the comparer does not find among the stored ones. The next
            // line finds the reverse: stored offers the server no longer returned.
            var notAvailableOffers = receivedOffers.Except(_activeOffers, ModelComparer);
            var expiredOffersModels = _activeOffers.Except(receivedOffers, ModelComparer);

            if (notAvailableOffers.Any() || expiredOffersModels.Any())
            {
                _activeOffers = _activeOffers
                    .Union(notAvailableOffers, ModelComparer)
                    .Except(expiredOffersModels, ModelComparer)
                    .ToArray();

                RiseActiveOfferChangedEvent(_activeOffers);
            }
        }

        private void CopyPurchaseCountToOffers(PersonalOfferModel[] receivedOffers)
        {
            // Matching uses ModelComparer, not OfferId, so it agrees with the diff in
            // ActiveOffersResponseHandler.
            _activeOffers.Each(activeOffer =>
            {
                var receivedOffer = receivedOffers.FirstOrDefault(offer => ModelComparer.Equals(offer, activeOffer));
                if (receivedOffer != null)
                {
                    activeOffer.CurrentPurchaseCount = receivedOffer.CurrentPurchaseCount;
                }
            });
        }

        private void TriggerOfferHandler(PersonalOfferModel[] receivedOfferModels)
        {
            List<PersonalOfferModel> offerModels = new List<PersonalOfferModel>();

            foreach (PersonalOfferModel offerModel in receivedOfferModels)
            {
                // Offers are matched by OfferId here, unlike the comparer-based diff. An already
                // stored id is skipped even if its other fields changed.
                if (!Array.Exists(_activeOffers, o => o.OfferId == offerModel.OfferId))
                {
                    offerModels.Add(offerModel);
                }
            }

            // Expired offers are pruned on every trigger, but the event below fires only when new
            // offers were added, so a prune alone raises no event.
            ClearExpiredOffers();

            if (offerModels.Count > 0)
            {
                _activeOffers = _activeOffers
                    .Concat(offerModels)
                    .ToArray();

                // Unlike the other call sites, this event receives only the newly added offers,
                // not the full list.
                RiseActiveOfferChangedEvent(offerModels.ToArray());
            }
        }

        private void ClearExpiredOffers()
        {
            _activeOffers = _activeOffers
                .Where(item => !item.HasExpired)
                .ToArray();
        }

        private PersonalOfferModel GetOfferToShow()
        {
            // Only unexpired offers with a lobby indication compete, and the one with the highest
            // Priority wins.
            return _activeOffers
                .Where(o => o.HaveLobbyIndication() && !o.HasExpired)
                .OrderByDescending(o => o.Priority).FirstOrDefault(PersonalOfferModel.Empty);
        }
    }
}
