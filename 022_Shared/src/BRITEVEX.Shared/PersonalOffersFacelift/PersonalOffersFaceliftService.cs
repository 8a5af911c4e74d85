/*
 * Keeps the current personal offer and tells listeners when it changes. Offers arrive three ways:
 * GetActiveOffer, TriggerOffer, and server push messages subscribed to in the constructor. All
 * three pass the DTO to OnActiveOfferReceived. That method builds the model, attaches its payment
 * page, then downloads the background asset before storing the offer and raising
 * ActiveOfferChanged. API calls are wrapped so that a recoverable exception returns a fallback
 * value (null or -1) instead of throwing. Dispose ends the push subscription.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Autofac;

using Core;
using Core.Utils;

using BRITEVEX.DynamicAssets.API;

using Evtero;

using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;

using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffersCommon;
using BRITEVEX.Shared.PersonalOffersFacelift.Model;
using BRITEVEX.Shared.PersonalOffersFacelift.Model.Dto;

using XLog;

namespace BRITEVEX.Shared.PersonalOffersFacelift.Service
{
    public class PersonalOffersFaceliftService : IPersonalOffersService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PersonalOffersFaceliftService));
        private readonly IPersonalOffersApi _offersApi;
        private readonly PersonalOffersFaceliftModelBuilder _modelBuilder;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly IDynamicAssetsService _assetService;
        private readonly IExecutionStrategies _executionStrategies;
        /// <summary>
        /// Backs ShowActiveOfferRequested. RequestShowActiveOfferAsync fires it, and the returned
        /// task comes from Fire.
        /// </summary>
        private readonly Core.Utils.AsyncEvent<Unit> _showActiveOfferRequested = new Core.Utils.AsyncEvent<Unit>();
        private IDisposable _subscriptionToken;
        /// <summary>
        /// Null means there is no current offer. Only OnActiveOfferChanged writes this field.
        /// </summary>
        private IPersonalOfferModel _activeOffer;
        public event Func<Unit, Task> ShowActiveOfferRequested
        {
            add { _showActiveOfferRequested.Fired += value; }
            remove { _showActiveOfferRequested.Fired -= value; }
        }
        public event Action<IPersonalOfferModel> ActiveOfferChanged = delegate { };

        public PersonalOffersFaceliftService(
            IPersonalOffersApi offersApi, 
            IDynamicAssetsService assetService, 
            IExecutionStrategies executionStrategies,
            PersonalOffersFaceliftModelBuilder modelBuilder,
            IPaymentPageTemplateService paymentPageTemplateService)
        {
            _offersApi = offersApi;
            _assetService = assetService;
            _executionStrategies = executionStrategies;
            _modelBuilder = modelBuilder;
            _paymentPageTemplateService = paymentPageTemplateService;
            // SubscribeMessaging is async void, so the constructor returns before the subscription
            // exists, and _subscriptionToken is set only after the subscribe call completes.
            SubscribeMessaging(offersApi);
        }

        public void Dispose()
        {
            _subscriptionToken.Dispose();
        }

        /// <summary>
        /// Active offer.
        /// </summary>
        public IPersonalOfferModel ActiveOffer
        {
            get { return _activeOffer; }
        }

        /// <summary>
        /// Reloads current active offer.
        /// </summary>
        public Task ReloadActiveOffer()
        {
            // Runs the full fetch-and-update path and drops the returned offer.
            return GetActiveOffer();
        }

        /// <summary>
        /// Description: Get Personal Offer if exist.
        /// Updates ActiveOfferChanged if model was changed.
        /// </summary>
        public async Task<IPersonalOfferModel> GetActiveOffer()
        {
            // A recoverable exception gives a null DTO, which still goes on to
            // OnActiveOfferReceived.
            var responseDto = await Exec
                .AsyncBlock(() => _offersApi.GetPersonalOffer<PersonalOffersFaceliftDto>())
                    .With(func => _executionStrategies.ReturnOnRecoverableException(func, (PersonalOffersFaceliftDto)null))
                .Build().ConfigureAwait(false);

            await OnActiveOfferReceived(responseDto);
            // Returns the stored field, not a freshly built model. If the payment page lookup
            // failed, this is still the previous offer.
            return ActiveOffer;
        }

        /// <summary>
        /// Description: Cancel TakeOrLeave offer.
        /// </summary>
        public async Task<string> CancelTakeOrLeaveOffer()
        {
            // Returns null when the call hits a recoverable exception.
            return await Exec.AsyncBlock(() => _offersApi.CancelTakeOrLeaveOffer())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, (string)null))
                .Build().ConfigureAwait(false);
        }
        /// <summary>Purchase personal offer.</summary>
        public async Task<long> Purchase(long attributeId)
        {
            // Returns -1 when the purchase hits a recoverable exception, the same value the stub
            // returns.
            return await Exec.AsyncBlock(() => _offersApi.Purchase(attributeId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, -1L))
                .Build().ConfigureAwait(false);
        }

        /// <summary>
        /// Triggers specified type of offer for current user
        /// </summary>
        /// <param name="triggerType">The trigger type.</param>
        public async Task<bool> TriggerOffer(BRITEVEX.PersonalOffers.API.Model.TriggerType triggerType)
        {
            var responseDto = await Exec.AsyncBlock(() => _offersApi.Trigger<PersonalOffersFaceliftDto>((int)triggerType))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, (PersonalOffersFaceliftDto)null))
                .Build().ConfigureAwait(false);

            await OnActiveOfferReceived(responseDto);
            // Reports whether any offer is stored after the update. This can be an earlier offer
            // if processing stopped before the change step.
            return ActiveOffer != null;
        }

        public Task RequestShowActiveOfferAsync()
        {
            return _showActiveOfferRequested.Fire(Unit.Nothing);
        }

        /// <summary>
        /// When received information about a new actual offer.
        /// </summary>
        /// <param name="responseDto">The response dto.</param>
        private async Task OnActiveOfferReceived(PersonalOffersFaceliftDto responseDto)
        {
            var personalOfferModel = _modelBuilder.Build(responseDto);
            // Only a positive OfferId needs a payment page. Zero or negative ids skip the lookup,
            // and OnActiveOfferChanged then clears the stored offer.
            if (personalOfferModel.OfferId > 0)
            {
                var paymentPageModel = await _paymentPageTemplateService.GetPaymentPageById(personalOfferModel.PaymentPageId);
                // The service signals a failed lookup by returning the shared Empty instance, so
                // this checks by reference. Returning here leaves the stored offer as it was and
                // raises no event.
                if (ReferenceEquals(paymentPageModel, PaymentPageTemplateModel.Empty))
                {
                    Log.Error($"Unable to receive for offer {personalOfferModel.OfferId} valid Payment Page by id {personalOfferModel.PaymentPageId}.");
                    return;
                }

                personalOfferModel.PaymentPageTemplateModel = paymentPageModel;
            }

            await OnActiveOfferChanged(personalOfferModel);
        }

        // Updates Active Offer value and fires changed event
        private async Task OnActiveOfferChanged(IPersonalOfferModel offer)
        {
            // A failed asset download (AppException) turns the offer into null, which clears the
            // stored offer. A null stream does not throw and is still passed on.
            if (offer != null && offer.OfferId > 0L)
            {
                try
                {
                    var stream = await GetOfferAssets(offer.AssetId);
                    offer.InitializeUserOffer(stream);
                }
                catch (AppException)
                {
                    offer = null;
                }
            }
            else
            {
                offer = null;
            }

            // Only a warning about the previous offer, logged before it is replaced. For example,
            // an EndTime of 10:00 read at 10:30 logs 30 minutes.
            if (_activeOffer != null && _activeOffer.HasExpired)
            {
                var timeDiff = DateTime.UtcNow - _activeOffer.EndTime;
                Log.Warn(LogCategory.Feature | LogCategory.Network, $"Offer has expired {timeDiff.TotalMinutes} minutes ago. OfferId={_activeOffer.OfferId}", null);
            }

            // Compared by OfferId only. If stored offer 5 gets new data that is also offer 5,
            // nothing is replaced and no event fires. New data of null replaces a stored offer and
            // fires the event with null.
            if (!AreEquals(ActiveOffer, offer))
            {
                _activeOffer = offer;
                ActiveOfferChanged(_activeOffer);
            }
        }

        /// <summary>
        /// Two nulls count as equal, a null and a non-null count as different, and otherwise only
        /// OfferId decides.
        /// </summary>
        private bool AreEquals(IPersonalOfferModel left, IPersonalOfferModel right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }

            return left.OfferId == right.OfferId;
        }

        /// <summary>
        /// Listen active offer changed messages to get new info about PersonalOffers.
        /// </summary>
        /// <param name="offersApi">Offers api.</param>
        private async void SubscribeMessaging(IPersonalOffersApi offersApi)
        {
            // Pushed DTOs go through the same path as fetched ones, payment page and asset
            // download included.
            _subscriptionToken = await offersApi.SubscribeActiveOfferChangedMessage<PersonalOffersFaceliftDto>(OnActiveOfferReceived);
        }

        /// <summary>
        /// Downloads offer assets 
        /// </summary>
        /// <param name="linkId">Offer attachment Id</param>
        public async Task<Stream> GetOfferAssets(long linkId)
        {
            // Asks for the "background" media of the given asset id. A null result is logged and
            // returned unchanged.
            var stream = await _assetService.GetMediaAsset(linkId, "background");
            if(stream == null)
            {
                Log.Error("Can't load dynamic title image");
            }

            return stream;
        }
    }
}
