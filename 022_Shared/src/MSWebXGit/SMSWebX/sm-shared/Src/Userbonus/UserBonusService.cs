/*
 * Keeps an in-memory cache of user bonuses grouped by bonus type. The cache is filled from the API
 * provider or from injected DTOs, and OnBonusesChanged is raised after every refresh or removal.
 * At construction the service subscribes to "bonus.created" messages. Each message triggers a full
 * refresh, then a lookup of the new bonus, then BonusReady. Refreshes build a new dictionary and
 * swap the reference. Removals edit the cached list in place. Dispose ends the message
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Messaging;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Messaging;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses
{
    public class UserBonusService : IUserBonusService, IUserBonusServiceInjectable, IDisposable
    {
        private const string BonusCreatedMessageType = "bonus.created";

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(typeof(UserBonusService).ToString());

        private readonly IUserBonusApiProvider _userBonusApiProvider;

        /// <summary>
        /// Both events start with empty handlers, so they can be raised without a null check.
        /// </summary>
        public event Action OnBonusesChanged = () => { };
        public event Action<UserBonus> BonusReady = (UserBonus a) => { };

        private IDisposable _subscriptionToken;

        /// <summary>
        /// A type key exists only while it has bonuses. Keys are added only together with a bonus,
        /// and RemoveBonus drops emptied lists. This lets IsBonusAvailable be a plain key check.
        /// </summary>
        private Dictionary<BonusTypeId, List<UserBonus>> _bonuses = new Dictionary<BonusTypeId, List<UserBonus>>();

        public UserBonusService(IUserBonusApiProvider userBonusApiProvider, IRenvatraMessagingService messagingService)
        {
            _userBonusApiProvider = userBonusApiProvider;

            // The subscription is set up asynchronously and _subscriptionToken is set only once it
            // completes, so Dispose tolerates a null token.
            SubscribeMessaging(messagingService);
        }

        public async Task Refresh()
        {
            Log.Info("Refresh user bonuses");

            var newBonuses = await _userBonusApiProvider.GetUserBonuses();
            UpdateBonuses(newBonuses);
        }

        public async Task RefreshInjected(UserBonusDto[] dtos)
        {
            Log.Info("RefreshInjected user bonuses");

            var newBonusModels = await _userBonusApiProvider.ParseInjectedBonuses(dtos);
            // Injected bonuses replace only the new-frontend bonuses. Cached legacy bonuses are
            // carried over unless an injected bonus has the same id.
            var newBonuses = AddLegacyBonuses(newBonusModels);

            UpdateBonuses(newBonuses);
        }

        /// <summary>
        /// Example: the cache holds legacy bonuses A and B, and the new list is B and C, so the
        /// result is B, C, A. The query is lazy, so ToArray must run here while _bonuses still
        /// holds the old cache.
        /// </summary>
        private UserBonus[] AddLegacyBonuses(UserBonus[] bonuses)
        {
            var oldBonuses = Enumerable.Empty<UserBonus>();

            foreach (var bonus in _bonuses.Values)
            {
                oldBonuses = oldBonuses.Concat(bonus.Where(b => !b.ReceivedFromNewBonusFrontend));
            }

            oldBonuses = oldBonuses.Where(old => bonuses.All(newBonus => newBonus.BonusId != old.BonusId));

            return bonuses.Concat(oldBonuses).ToArray();
        }

        private void UpdateBonuses(UserBonus[] newBonuses)
        {
            // A null list keeps the previous cache, yet listeners are still told that bonuses
            // changed.
            if (newBonuses != null)
            {
                var result = new Dictionary<BonusTypeId, List<UserBonus>>();

                foreach (var newBonus in newBonuses)
                {
                    if (!result.ContainsKey(newBonus.BonusType))
                    {
                        result[newBonus.BonusType] = new List<UserBonus>();
                    }

                    result[newBonus.BonusType].Add(newBonus);
                }

                Log.Info("Bonuses count -> " + result.Count);
                _bonuses = result;
            }

            OnBonusesChanged();
        }

        public IEnumerable<UserBonus> GetBonuses(params BonusTypeId[] types)
        {
            return GetBonusesByTypes(types);
        }

        /// <summary>
        /// An empty types array returns nothing. Results follow the order of types, and expired
        /// bonuses are filtered out unless includeExpired is set. GetBonuses always passes false.
        /// </summary>
        public IEnumerable<UserBonus> GetBonusesByTypes(BonusTypeId[] types, bool includeExpired = false)
        {
            if (types.Length == 0)
            {
                return Enumerable.Empty<UserBonus>();
            }

            var result = new List<UserBonus>();

            // Takes the current dictionary reference once, so a refresh that swaps it mid-loop
            // does not mix the old and new caches.
            var bonuses = _bonuses;

            foreach (var t in types)
            {
                if (bonuses.TryGetValue(t, out var bonusesByTime))
                {
                    bonusesByTime = includeExpired ? bonusesByTime : bonusesByTime.Where(bonus => !bonus.IsExpired()).ToList();
                    result.AddRange(bonusesByTime);
                }
            }

            return result;
        }

        public Task<CollectUserBonusResponse[]> BatchCollect(string[] bonusIds)
        {
            return _userBonusApiProvider.BatchCollect(bonusIds);
        }

        /// <summary>
        /// Removes every bonus with the matching id from the cached list in place. The change event
        /// fires only when that type was cached.
        /// </summary>
        public void RemoveBonus(BonusTypeId bonusType, string bonusId)
        {
            if (_bonuses.TryGetValue(bonusType, out var bonuses))
            {
                bonuses.RemoveAll(bonus => bonus.BonusId == bonusId);

                if (bonuses.Count == 0)
                {
                    _bonuses.Remove(bonusType);
                }

                OnBonusesChanged();
            }
        }

        public bool IsBonusAvailable(BonusTypeId bonusType)
        {
            return _bonuses.ContainsKey(bonusType);
        }

        public IEnumerable<UserBonus> GetBonusesInfo(BonusTypeId bonusType)
        {
            if (_bonuses.TryGetValue(bonusType, out var bonusesByTime))
            {
                // The projection enumerates the live cached list lazily, so later in-place
                // removals show up when it is read.
                return bonusesByTime.Select(b => b);
            }

            return Enumerable.Empty<UserBonus>();
        }

        public UserBonus GetBonusInfo(BonusTypeId bonusType, string bonusId)
        {
            UserBonus result = null;

            if (_bonuses.TryGetValue(bonusType, out var bonusesByTime))
            {
                result = bonusesByTime.FirstOrDefault(b => b.BonusId == bonusId);
            }

            // Returns UserBonus.Empty, never null, when the type or id is missing.
            return result ?? UserBonus.Empty;
        }

        /// <summary>
        /// Collecting does not touch the cache. A null response is logged and passed back to the
        /// caller unchanged.
        /// </summary>
        public async Task<CollectUserBonusResponse> Collect(string bonusId, BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false)
        {
            var response = await _userBonusApiProvider.CollectBonus(bonusId, bonusType, bonusNewFrontend);

            if (response == null)
            {
                Log.Error($"Response is null while trying to collect bonus with id = {bonusId} bonusType = {bonusType} isNewFrontEnd = {bonusNewFrontend}");
            }

            return response;
        }

        public void Dispose()
        {
            _subscriptionToken?.Dispose();
        }

        private async void SubscribeMessaging(IRenvatraMessagingService messagingService)
        {
            _subscriptionToken = await messagingService.Messenger.Subscribe<BonusCreatedDto>(BonusCreatedMessageType, OnBonusCreatedMessageHandler);
        }

        /// <summary>
        /// A message with no payload is logged and ignored. Otherwise the bonus cache is fully
        /// refreshed before the lookup, so the newly created bonus can be found.
        /// </summary>
        private async Task OnBonusCreatedMessageHandler(Message<BonusCreatedDto> message)
        {
            if (message.Payload == null)
            {
                Log.Error("Message with incorrect payload received");
                return;
            }

            await Refresh();

            var userBonus = GetBonusInfo(message.Payload.bonusTypeId, message.Payload.bonusId);

            if (userBonus != null)
            {
                BonusReady(userBonus);
            }
            else
            {
                Log.Error("BonusService doesn't provide bonus info for bonusId = " +
                    message.Payload.bonusId + ", bonusTypeId = " + message.Payload.bonusTypeId +
                    " after create");
            }
        }
    }
}
