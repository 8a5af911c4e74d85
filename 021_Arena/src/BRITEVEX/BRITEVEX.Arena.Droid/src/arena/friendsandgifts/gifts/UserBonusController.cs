/*
 * Collects lucky-spin user bonuses through ILuckySpinBonusApi and loads the list of claimable
 * promotional and compensation bonuses. OnUserBonusProcess sends a click analytics event, shows an
 * overlay and runs CollectBonus wrapped in layered retry and error-popup handlers. On a non-null
 * response it sends a success event, adds the coins to the session balance and records the bonus
 * in the caller's list. The error handlers share the fail-event helper and the error-code
 * constants. UserBonusItemModel holds one bonus's data, its collected flag and a Process event
 * that callers can raise or reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.View;
using SYDENOR.Common.Utils;
using EventStreaming;
using System.Net.Http;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
    using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;

    public class UserBonusController : BRITEVEX.Shared.UIControllerBase
    {
        /// <summary>
        /// Analytics category ids sent with the click, success and fail events: promotional bonuses
        /// use 29 and every other bonus uses 30.
        /// </summary>
        private const int PromotionalBonusAnalyticsId = 29;
        private const int CompensationBonusAnalyticsId = 30;
        /// <summary>
        /// Server error codes compared against ApiResponseException.ErrorCode; -2 gets its own
        /// popup, while -2 and 0 are both kept out of the could-not-be-collected handler.
        /// </summary>
        private const long AlreadyUsedErrorCode = -2;
        private const long DoesntExistErrorCode = 0;

        private readonly ILuckySpinBonusApi _luckySpinBonusApi;
        private readonly IEventStreaming _eventStreaming;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly GameSession _gameSession;

        public UserBonusController(ILuckySpinBonusApi luckySpinBonusApi,
                                   IEventStreaming eventStreaming,
                                   IOverlayFactory overlayFactory,
                                   ExecutionStrategies executionStrategies,               
                                   UIFactory uiFactory,
                                   GameSession gameSession)
            : base(uiFactory, overlayFactory)
        {
            _luckySpinBonusApi = luckySpinBonusApi;
            _eventStreaming = eventStreaming;
            _executionStrategies = executionStrategies;
            _gameSession = gameSession;
        }

        protected override void OnInitialize()
        {
           
        }

        protected override async void OnStart()
        {
        }

        protected override void OnStop()
        {

        }

        protected override void OnDispose()
        {
           
        }

        /// <summary>
        /// Handles one collect attempt for a bonus; collectedUserBonuses may be null, and then it
        /// is simply not updated.
        /// </summary>
        public async void OnUserBonusProcess(UserBonusItemModel userBonus, Action callback, List<UserBonusItemModel> collectedUserBonuses)
        {
            _eventStreaming.SendEvent(new BonusCollectionClickEvent(userBonus.IsPromotional ? PromotionalBonusAnalyticsId :
                                                                                              CompensationBonusAnalyticsId, TranFunnelId.Get()));

            // The overlay stays up for the whole call and is disposed in the finally block, even
            // if an exception escapes the handlers.
            var overlay = _overlayFactory.Show(ViewContext);
            try
            {
                // Each With wraps the call: it retries if there is no internet.
                // ApiResponseException code -2 shows the already-collected popup and sends a fail
                // event with -2. Other codes that CheckErrorCode accepts show the
                // could-not-be-collected popup. Recoverable exceptions show the generic error
                // popup.
                var response = await Exec.AsyncBlock(() => _luckySpinBonusApi.CollectBonus(userBonus.BonusId))
                          .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext))
                          .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectBonusResponse>(func, 
                          async() =>
                          {
                              await ShowAlreadyCollectedPopup();
                              EventStreamingSendEvent(userBonus, AlreadyUsedErrorCode);
                          }, ex => ex.ErrorCode == AlreadyUsedErrorCode, null))
                          .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectBonusResponse>(func, () => ShowGiftCouldNotBeCollectedPopup(), ex => CheckErrorCode(ex, userBonus), null))
                          .With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup, null))
                          .Build();

                // Only a non-null response counts as a successful collection for analytics,
                // balance and the caller's list.
                if (response != null)
                {
                    _eventStreaming.SendEvent(new BonusCollectionSuccessEvent(userBonus.IsPromotional ? PromotionalBonusAnalyticsId : CompensationBonusAnalyticsId, TranFunnelId.Get()));

                    // Adds the coin value to the shared session balance, for example 1500 on a
                    // balance of 10000 gives 11500.
                    _gameSession.Balance += userBonus.CoinsAmount;

                    if (collectedUserBonuses != null)
                        collectedUserBonuses.Add(userBonus);
                }

                // Runs whether or not the response was null, so the bonus is flagged collected and
                // the callback fires after any handled failure too.
                userBonus.IsCollected = true;
                callback();
            }
            finally
            {
                // Null check covers an overlay factory that returned no overlay.
                if (overlay != null)
                    overlay.Dispose();
            }
        }

        /// <summary>
        /// Loads user bonuses which can be claimed
        /// </summary>
        /// <returns>array of bonuses</returns>
        public async Task<UserBonusItemModel[]> LoadUserBonuses()
        {
            // Only Promotional and Compensation bonuses are kept; all other user bonus types are
            // dropped before mapping.
            var userBonuses = await _luckySpinBonusApi.GetUserBonuses();

            var filteredBonuses = userBonuses.Where(ub => ub.userBonusType == UserBonusType.Promotional ||
                                                ub.userBonusType == UserBonusType.Compensation);

            // bonusValue maps to CoinsAmount, and the array is sorted newest activation first, for
            // example active-from 200 comes before 100.
            var mappedBonuses = filteredBonuses.Select(b => new UserBonusItemModel
            {
                BonusId = b.bonusId,
                BonusType = b.bonusType,
                CoinsAmount = b.bonusValue,
                BonusActiveFromTs = b.bonusActiveFromTs,
                BonusActiveToTs = b.bonusActiveToTs,
                UserBonusType = b.userBonusType,
            }).OrderByDescending(b => b.BonusActiveFromTs)
            .ToArray();

            return mappedBonuses;
        }

        private async Task ShowAlreadyCollectedPopup()
        {
            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>());
        }

        private async Task ShowGiftCouldNotBeCollectedPopup()
        {
            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                .WithText(new PopupTextDescriptor("Sorry!", "The gift could not be collected.", "OK")));
        }

        private async Task ShowErrorPopup()
        {
            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
        }

        private void EventStreamingSendEvent(UserBonusItemModel userBonus, long errorCode)
        {
            _eventStreaming.SendEvent(new BonusCollectionFailEvent(userBonus.IsPromotional ? PromotionalBonusAnalyticsId :
                                                                                             CompensationBonusAnalyticsId,
                                                                   TranFunnelId.Get(), errorCode));
        }

        /// <summary>
        /// Used as the filter for the could-not-be-collected handler: it returns true, after
        /// sending a fail event with the code, for any code other than -2 and 0.
        /// </summary>
        private bool CheckErrorCode(ApiResponseException ex, UserBonusItemModel userBonus)
        {
            // -2 is left to the already-collected handler, and 0 returns false with no fail event,
            // for example code 5 sends a fail event with 5 and returns true.
            if (ex.ErrorCode == AlreadyUsedErrorCode || ex.ErrorCode == DoesntExistErrorCode)
                return false;
 
            EventStreamingSendEvent(userBonus, ex.ErrorCode);
            return true;
        }
    }

    /// <summary>
    /// View-side model of one claimable bonus, filled by LoadUserBonuses and flagged by
    /// OnUserBonusProcess.
    /// </summary>
    public class UserBonusItemModel
    {
        public event Action Process;

        public bool IsCollected;
        public double CoinsAmount;
        public string BonusType;
        public long BonusId;
        public long BonusActiveFromTs;
        public long BonusActiveToTs;
        public UserBonusType UserBonusType;

        /// <summary>
        /// Raises Process only when a handler is attached, so a model with no subscribers is a
        /// no-op.
        /// </summary>
        internal void FireProcess()
        {
            if (Process != null)
                Process();
        }

        /// <summary>
        /// Replaces every existing subscriber with a single empty handler, dropping all earlier
        /// ones.
        /// </summary>
        public void ResetProcess()
        {
            Process = () => { };
        }

        /// <summary>
        /// Only an exact Promotional type is promotional; anything else, including Compensation,
        /// falls to the compensation analytics id.
        /// </summary>
        public bool IsPromotional { get { return UserBonusType == UserBonusType.Promotional; } }
        public bool IsCompensation { get { return UserBonusType == UserBonusType.Compensation; } }
    }
}
