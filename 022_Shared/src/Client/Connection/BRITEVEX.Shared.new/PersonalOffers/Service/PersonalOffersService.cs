/*
 * Keeps a cached list of user offers loaded through the API wrapper and tracks at most one active
 * personal offer, firing an async event whenever that offer is set, cleared or shown again.
 * Initialize starts a background load when the PersonalOffers feature is present. That load starts
 * a scheduler for TimeFromLogin triggers and asks the server for an offer that is already active.
 * TriggerOffer and ReloadUserOffers share a one-slot semaphore, so their server calls and
 * active-offer updates run one at a time. CompletePurchaseOffer counts successful purchases and
 * clears the offer once its transaction limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Nito.AsyncEx;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.PersonalOffers.Model;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class PersonalOffersService : IDisposable
    {
        private readonly PersonalOffersServiceApiWrapper _api;
        /// <summary>
        /// Replaced wholesale by TryReloadUserOffers; every lookup by offerId and every filter
        /// match reads from this list.
        /// </summary>
        private readonly List<UserOffer> _userOffers = new List<UserOffer>();

        /// <summary>
        /// A count of one makes this an awaitable mutex.
        /// </summary>
        private readonly AsyncSemaphore _semaphore = new AsyncSemaphore(1);

        private readonly GameSession _gameSession;
        private readonly UserOfferFilter _userOfferFilter;

        /// <summary>
        /// Set only by Initialize; the public entry points that check it return early (false or
        /// no-op) when the feature is off.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// Assigned only when enabled, which is why CompleteInitialize checks _enabled before
        /// awaiting it.
        /// </summary>
        private Task _initializeTask;

        /// <summary>
        /// Null means no offer; ShowActiveOffer and TriggerOffer treat an offer past its EndTime as
        /// absent.
        /// </summary>
        private PersonalOffer _activeOffer;

        private readonly AsyncEvent<PersonalOffer> _activeOfferChanged = new AsyncEvent<PersonalOffer>();
        /// <summary>
        /// Makes the UserLogin trigger one-shot for the lifetime of this instance.
        /// </summary>
        private bool _userLoginTriggered;

        private CancellationTokenSource _timeFromLoginShedulerCts;

        public PersonalOffersService(PersonalOffersServiceApiWrapper api, UserOfferFilter userOfferFilter,
            GameSession gameSession)
        {
            _api = api;
            _gameSession = gameSession;
            _userOfferFilter = userOfferFilter;
        }

        public event Func<PersonalOffer, Task> ActiveOfferChanged
        {
            add => _activeOfferChanged.Fired += value;
            remove => _activeOfferChanged.Fired -= value;
        }

        public PersonalOffer ActiveOffer => _activeOffer;

        /// <summary>
        /// The load is not awaited here; callers that need the offers loaded should await
        /// CompleteInitialize afterwards.
        /// </summary>
        public void Initialize(GameFeatures features)
        {
            _enabled = features.Contains(GameFeature.PersonalOffers);
            if (!_enabled)
                return;

            _initializeTask = InitializeInternal();
        }

        public async Task CompleteInitialize()
        {
            if (!_enabled)
                return;

            await _initializeTask;
        }

        /// <summary>
        /// Re-fires the change event with the current offer; returns true only when an offer exists
        /// and has not expired.
        /// </summary>
        public bool ShowActiveOffer()
        {
            if (!_enabled)
                return false;

            PersonalOffer offer = _activeOffer;
            if (offer == null || offer.EndTime < DateTime.Now)
                return false;

            OnActiveOfferChanged(offer);

            return true;
        }

        public async Task<bool> TriggerOffer(TriggerType triggerType)
        {
            if (!_enabled)
                return false;

            // A second UserLogin trigger returns false without contacting the server.
            if (triggerType == TriggerType.UserLogin)
            {
                if (_userLoginTriggered)
                    return false;

                _userLoginTriggered = true;
            }

            // An unexpired active offer blocks every new trigger.
            if (_activeOffer != null && _activeOffer.EndTime >= DateTime.Now)
                return false;

            if (!_userOfferFilter.IsSupported(triggerType))
                return false;

            // Only offers matching this trigger are sent as candidates, and the server picks one
            // by offerId.
            List<UserOffer> userOffers =
                _userOffers.Where(o => _userOfferFilter.IsMatched(o, triggerType)).ToList();
            if (userOffers.Count == 0)
                return false;

            // чтобы не было одновременных, или близких по времени вызовов
            await _semaphore.WaitAsync();
            try
            {
                GameOfferResponse newGameOffer = await _api.TriggerOffer(triggerType,
                    userOffers.Select(o => o.offerId).ToArray());
                if (newGameOffer != null)
                {
                    // The reply is used only if its offerId is in the local cache; otherwise
                    // control falls through to clearing the offer.
                    UserOffer offer = _userOffers.Find(o => o.offerId == newGameOffer.offerId);
                    if (offer != null)
                    {
                        UpdateActiveGameOffer(newGameOffer, offer, false);

                        return true;
                    }
                }

                // Reached when the server returns null or an unknown id; this fires the event only
                // if an offer was active.
                UpdateActiveGameOffer(null, null, false);
            }
            finally
            {
                _semaphore.Release();
            }

            return false;
        }

        public void BeginPurchaseOffer()
        {
        }

        public void CompletePurchaseOffer(bool transactionSucceeded)
        {
            PersonalOffer po = _activeOffer;

            if (transactionSucceeded && po != null)
            {
                // This UserOffer is the object taken from _userOffers when the offer was
                // activated, so the count is kept on that object.
                po.Offer.currentTransactionCount++;

                // For example, with maxTransactionNumber 3 the third successful purchase brings
                // the count to 3 and clears the active offer.
                if (po.Offer.currentTransactionCount >= po.Offer.maxTransactionNumber)
                {
                    UpdateActiveGameOffer(null, null, true);
                }
            }
        }

        public async Task ReloadUserOffers()
        {
            if (!_enabled)
                return;

            // чтобы не загружать дважды. при handleGameStart сразу после getall
            await _semaphore.WaitAsync();
            try
            {
                await TryReloadUserOffers();

                // After the reload, the active offer is checked against the fresh list.
                if (_activeOffer != null && _activeOffer.EndTime > DateTime.Now)
                {
                    UserOffer offer = _userOffers.FirstOrDefault(o => o.offerId == _activeOffer.Offer.offerId);
                    // The offer is dropped when the new list no longer contains it or it no longer
                    // passes the filters.
                    if (offer == null || !_userOfferFilter.IsMatchedByFilters(offer))
                        UpdateActiveGameOffer(null, null, false);
                    else if (Math.Abs(offer.offerCoinsAmount - _activeOffer.Offer.offerCoinsAmount) > 0.00001f)
                    {
                        // The coin amount changed by more than 0.00001, so the server's current
                        // offer is fetched and swapped in silently if its id is known.
                        GameOfferResponse newGameOffer = await _api.CheckActiveOffer();
                        if (newGameOffer != null)
                        {
                            UserOffer updOffer = _userOffers.Find(o => o.offerId == newGameOffer.offerId);
                            if (updOffer != null)
                                UpdateActiveGameOffer(newGameOffer, updOffer, true);
                        }
                    }
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task InitializeInternal()
        {
            // When GetUserOffers returns null, neither the scheduler nor the active-offer check
            // runs.
            bool reloaded = await TryReloadUserOffers();
            if (reloaded)
            {
                if (_userOffers.Count != 0)
                {
                    // Not awaited; the loop runs alongside the rest of initialization.
                    RunTimeFromLoginSheduler();

                    // в случае отсутствия предложений после UserLogin, но существующих TimeFromLogin
                    GameOfferResponse newGameOffer = await _api.CheckActiveOffer();
                    if (newGameOffer != null)
                    {
                        UserOffer offer = _userOffers.Find(o => o.offerId == newGameOffer.offerId);
                        if (offer != null)
                            UpdateActiveGameOffer(newGameOffer, offer, true);
                    }
                }
            }
        }

        /// <summary>
        /// Lets synchronous callers start the update and event without awaiting the handlers.
        /// </summary>
        private async void UpdateActiveGameOffer(GameOfferResponse gameOffer, UserOffer offer, bool silent)
        {
            await UpdateActiveGameOfferAsync(gameOffer, offer, silent);
        }

        private Task UpdateActiveGameOfferAsync(GameOfferResponse gameOffer, UserOffer offer, bool silent)
        {
            // Clearing when nothing is active does nothing, so repeated clears fire the event only
            // once.
            if (gameOffer == null || offer == null)
            {
                if (_activeOffer == null)
                    return TaskUtils.CompletedTask;
            }

            // EndTime is local: a timeToFinishInSeconds of 600 gives an EndTime ten minutes from
            // now. A silent update marks the offer as already shown.
            _activeOffer = (gameOffer == null || offer == null)
                ? null
                : new PersonalOffer
                {
                    GameOffer = gameOffer,
                    Offer = offer,
                    EndTime = DateTime.Now.AddSeconds(gameOffer.timeToFinishInSeconds),
                    Shown = silent,
                };

            return OnActiveOfferChangedAsync(_activeOffer);
        }

        private async void OnActiveOfferChanged(PersonalOffer personalOffer)
        {
            await OnActiveOfferChangedAsync(personalOffer);
        }

        private Task OnActiveOfferChangedAsync(PersonalOffer personalOffer)
        {
            return _activeOfferChanged.Fire(personalOffer);
        }

        private async Task<bool> TryReloadUserOffers()
        {
            // A null result leaves the cache untouched and reports failure; an empty array empties
            // it.
            UserOffer[] offers = await _api.GetUserOffers();
            if (offers != null)
            {
                _userOffers.Clear();
                _userOffers.AddRange(offers);
                return true;
            }

            return false;
        }


        public async void RunTimeFromLoginSheduler()
        {
            _timeFromLoginShedulerCts = new CancellationTokenSource();

            // Collects the distinct TimeFromLogin values from all offers, sorted in ascending
            // order.
            int[] triggerValues = _userOffers
                .Where(o => o != null && o.offerTriggersTypeId != null)
                .SelectMany(o => o.offerTriggersTypeId)
                .Where(t => t.triggerType != null &&
                            t.triggerType.triggerType == TriggerType.TimeFromLogin)
                .Select(t => t.value)
                .Distinct()
                .OrderBy(i => i)
                .ToArray();

            try
            {
                for (int i = 0; i < triggerValues.Count(); i++)
                {
                    int triggerOfferInTime = triggerValues[i];
                    // Waits are the differences between values: 5, 15 and 30 give waits of 5, 10
                    // and 15, so triggers fire at 5, 15 and 30 minutes after start.
                    if (i > 0)
                        triggerOfferInTime = triggerValues[i] - triggerValues[i - 1];
                    
                    // Converts minutes to milliseconds.
                    await GameTimer.Wait(triggerOfferInTime * 1000 * 60, _timeFromLoginShedulerCts.Token);

                    // Each firing still goes through every check in TriggerOffer, including the
                    // active-offer block.
                    await TriggerOffer(TriggerType.TimeFromLogin);
                }
            }
            //отмена через токен в случае UserLogout
            catch (OperationCanceledException)
            {
                return;
            }
        }

        /// <summary>
        /// Cancelling the token makes the pending wait throw OperationCanceledException, which ends
        /// the scheduler loop.
        /// </summary>
        public void Dispose()
        {
            _timeFromLoginShedulerCts?.Cancel();
        }
    }
}
