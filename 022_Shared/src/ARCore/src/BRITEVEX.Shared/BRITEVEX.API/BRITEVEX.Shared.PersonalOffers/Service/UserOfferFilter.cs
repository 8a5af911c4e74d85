/*
 * Decides whether a user offer applies to the current game session for a given trigger.
 * IsSupported checks the trigger against a fixed list. IsMatched rejects sessions with near-zero
 * experience and offers with no entry for the trigger, then defers to IsMatchedByFilters. That
 * method lets server-evaluated filter types and unrecognised types pass, and checks Level and
 * Balance against the session's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class UserOfferFilter
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("UserOfferFilter");

        /// <summary>
        /// Triggers outside this list make IsSupported return false.
        /// </summary>
        private static readonly IList<TriggerType> SupportedTriggerTypes = new[]
        {
            TriggerType.UserClosePaymentPage,
            TriggerType.RunOutOfMoney,
            TriggerType.UserLogin,
            TriggerType.UserCloseLevelUpDialog,
            TriggerType.TimeFromLogin,
            TriggerType.ReturnToLobby,
            TriggerType.RunOutOfCoins,
            TriggerType.SpecialBonus
        };

        /// <summary>
        /// These filter types are not evaluated here and always count as passing.
        /// </summary>
        private static readonly IList<FilterType> ServerSideFilterTypes = new[]
        {
            FilterType.TotalPayments,
            FilterType.AveragePayments,
            FilterType.DaysFromInstallationDate,
            FilterType.LastPaymentDate,
            FilterType.DaysFromLastPayment,
            FilterType.TransactionCount,
            FilterType.LastPaymentAmount,
            FilterType.AvailableSnCreditAmount,
            FilterType.Cheaters,
            FilterType.Optimove,
            FilterType.Unknown,
            FilterType.LastLogIn,
            FilterType.LoyaltyStatus,
            FilterType.LoyaltyPoints,
            FilterType.UserId
        };

        private readonly GameSession _gameSession;

        public UserOfferFilter(GameSession gameSession)
        {
            _gameSession = gameSession;
        }

        public bool IsSupported(TriggerType triggerType)
        {
            return SupportedTriggerTypes.Contains(triggerType);
        }

        public bool IsMatched(UserOffer offer, TriggerType triggerType)
        {
            // Experience within 1e-5 of zero, such as 0.0, makes no offer match whatever its
            // filters.
            if (Math.Abs(_gameSession.Experience) < 1e-5f)
            {
                return false;
            }

            // At least one non-null trigger entry must carry the requested trigger type; a null
            // list, or entries that are all null or of other types, gives false.
            if (offer.offerTriggersTypeId == null || offer.offerTriggersTypeId.All(t => t == null || t.triggerType == null || t.triggerType.triggerType != triggerType))
            {
                return false;
            }

            return IsMatchedByFilters(offer);
        }

        public bool IsMatchedByFilters(UserOffer offer)
        {
            if (offer.filters == null)
            {
                return false;
            }

            // Starting at false means an empty filter list, or one holding only nulls, does not
            // match.
            bool result = false;

            foreach (Filter filter in offer.filters.Where(f => f != null))
            {
                if (ServerSideFilterTypes.Contains(filter.FilterType))
                {
                    result = true;
                    continue;
                }

                switch (filter.FilterType)
                {
                    case FilterType.Level:
                        // Both bounds are inclusive: with min 5 and max 10, level 10 matches and
                        // level 11 fails.
                        result = filter.minValue <= _gameSession.UserInfo.level && _gameSession.UserInfo.level <= filter.maxValue;
                        break;
                    case FilterType.Balance:
                        result = filter.minValue <= _gameSession.Balance && _gameSession.Balance <= filter.maxValue;
                        break;
                    // An unrecognised filter type is logged and treated as passing rather than
                    // blocking the offer.
                    default:
                        Log.Warn(LogCategory.Feature, $"Unknown filter = {filter.FilterType}! either add match rule or add it to ServerSideFilterTypes");
                        result = true;
                        break;
                }

                // The first failing filter stops the loop, so the result is true only if every
                // non-null filter passed.
                if (!result)
                {
                    break;
                }
            }

            return result;
        }
    }
}
