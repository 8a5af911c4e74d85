/*
 * Client-side service that keeps the current version-2 personal offer in _activeOffer. Offers
 * arrive in three ways: GetActiveOffer and ReloadActiveOffer poll the API, TriggerOffer asks the
 * server for one, and the constructor subscribes to a pushed change message. Each of these paths
 * feeds OnActiveOfferChanged(offer), which treats offerId 0 as no offer, loads the background
 * asset and runs InitializeUserOffer. It raises ActiveOfferChanged only when the offer id differs
 * from the stored one. API calls are wrapped so that recoverable exceptions are turned into a
 * returned value. RequestShowActiveOfferAsync fires ShowActiveOfferRequested independently of
 * offer changes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using XLog;
using SYDENOR.Common.Logging;
using Evtero;
using Evtero.Ext;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.PersonalOffersV2.Api;
using BRITEVEX.Shared.PersonalOffersV2.Contracts.Service;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using IPersonalOffersService = BRITEVEX.Shared.PersonalOffersV2.Contracts.Service.IPersonalOffersService;
using PersonalOffer = BRITEVEX.Shared.PersonalOffers.Model.PersonalOffer;
using BRITEVEX.DynamicAssets.API;

namespace BRITEVEX.Shared.PersonalOffersV2.Service
{
    public class PersonalOffersV2Service : IPersonalOffersV2Service
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PersonalOffersV2Service");
        private readonly IPersonalOffersV2Api _offersApi;
        private readonly IDynamicAssetsService _assetService;
        private readonly ExecutionStrategies _executionStrategies;
        private IDisposable _subscriptionToken;
        private PersonalOfferV2 _activeOffer;

        public PersonalOffersV2Service(IPersonalOffersV2Api offersApi, IDynamicAssetsService assetService, ExecutionStrategies executionStrategies)
        {
            _offersApi = offersApi;
            _assetService = assetService;
            _executionStrategies = executionStrategies;
            // The subscribe call completes asynchronously; the token is assigned only once it
            // finishes.
            SubscribeMessaging(offersApi);
        }

        public event Func<Unit, Task> ShowActiveOfferRequested
        {
            add => _showActiveOfferRequested.Fired += value;
            remove => _showActiveOfferRequested.Fired -= value;
        }

        public void Dispose()
        {
            _subscriptionToken.Dispose();
        }

        public Task ReloadActiveOffer()
        {
            return GetActiveOffer();
        }

        public async Task<PersonalOfferV2> GetActiveOffer()
        {
            // Whatever the wrapped call yields, including null, goes to OnActiveOfferChanged, so a
            // null result clears the stored offer.
            var personalOfferV2 = await Exec.AsyncBlock(() => _offersApi.GetPersonalOffer())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build()
                .ConfigureAwait(false);

            await OnActiveOfferChanged(personalOfferV2);

            // Returns the stored offer, not the fetched one. If the ids matched, the earlier
            // instance is kept and returned.
            return ActiveOfferV2;
        }

        public async Task<string> CancelTakeOrLeaveOffer()
        {
            return await Exec.AsyncBlock(() => _offersApi.CancelTakeOrLeaveOffer())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build()
                .ConfigureAwait(false);
        }

        public async Task<long> Purchase(int attributeId)
        {
            // The strategy returns -1 on a recoverable exception, so callers get -1 instead of an
            // exception.
            return await Exec.AsyncBlock(() => _offersApi.Purchase(attributeId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, -1L))
                .Build()
                .ConfigureAwait(false);
        }

        public async Task<bool> TriggerOffer(TriggerType triggerType)
        {
            var newOffer = await Exec.AsyncBlock(() => _offersApi.Trigger((int)triggerType))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func))
                .Build()
                .ConfigureAwait(false);

            // Unlike GetActiveOffer, a null result here leaves the current offer untouched. The
            // return value only reports whether any offer is stored afterwards.
            if (newOffer != null)
            {
                await OnActiveOfferChanged(newOffer);
            }

            return ActiveOfferV2 != null;
        }

        public async Task<bool> RequestShowActiveOfferAsync()
        {
            // The async void overload fires ShowActiveOfferRequested without waiting for its
            // handlers, so the result reflects only whether an offer is currently stored.
            OnActiveOfferChanged();
            return ActiveOfferV2 != null;
        }

        /// <summary>
        /// Do not use this property in new code. Use <see cref="ActiveOfferV2"/> instead.
        /// </summary>
        PersonalOffer IPersonalOffersService.ActiveOffer
        {
            get { return _activeOffer; }
        }

        public PersonalOfferV2 ActiveOfferV2
        {
            get { return _activeOffer; }
        }

        public event Action<PersonalOfferV2> ActiveOfferChanged = b => { };

        private readonly AsyncEvent<Unit> _showActiveOfferRequested = new AsyncEvent<Unit>();

        private async void OnActiveOfferChanged()
        {
            await OnActiveOfferChangedAsync();
        }

        private Task OnActiveOfferChangedAsync()
        {
            return _showActiveOfferRequested.Fire(Unit.Nothing);
        }

        private async Task OnActiveOfferChanged(PersonalOfferV2 offer)
        {
            if (offer != null && offer.offerId == 0)
            {
                offer = null; // server use this state to mark than offer doesn't exists 
            }

            if(offer != null)
            {
                try
                {
                    // The asset is loaded before InitializeUserOffer so its stream can be placed
                    // into the UserOffer. An AppException from a missing default option or bundle
                    // item discards the incoming offer.
                    Stream background = await GetOfferAssets(offer.AssetId);
                    offer.InitializeUserOffer(background);
                }
                catch (AppException)
                {
                    offer = null;
                }

#pragma warning disable CS0618
                // Only logs. An expired stored offer is still replaced or kept by the id
                // comparison below.
                if (_activeOffer != null && _activeOffer.HasExpired)
                {
                    TimeSpan delta = DateTime.UtcNow - _activeOffer.EndTime;
                    Log.Warn(LogCategory.Feature | LogCategory.Network, $"Offer has expired {delta.TotalMinutes} minutes ago. offerId={_activeOffer.offerId}");
                }
#pragma warning restore CS0618
            }

            // Replacement and the event happen only when ids differ. A re-fetch of the same offer
            // keeps the older instance with its state, and raises nothing.
            if (!PersonalOfferV2.AreEquals(ActiveOfferV2, offer))
            {
                _activeOffer = offer;
                ActiveOfferChanged(_activeOffer);
            }
        }

        private async void SubscribeMessaging(IPersonalOffersV2Api offersApi)
        {
            // save the token in a field to prevent GC from releasing 
            _subscriptionToken = await offersApi.SubscribeActiveOfferChangedMessage(OnActiveOfferChanged);
        }

        /// <summary>
        /// Requests the "background" media asset for the given id. A null result is logged and
        /// still returned to the caller.
        /// </summary>
        public async Task<Stream> GetOfferAssets(long linkId)
        {
            var image = await _assetService.GetMediaAsset(linkId, "background");
            if (image == null)
            {
                Log.Error("Can't load dynamic title image");
            }

            return image;
        }
    }
}
