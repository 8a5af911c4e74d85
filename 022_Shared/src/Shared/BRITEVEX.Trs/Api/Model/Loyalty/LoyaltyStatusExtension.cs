/*
 * Maps LoyaltyStatus values to strings in three ways: UI state names prefixed with Show, plain
 * status ids, and localized names from the text resources. Every switch covers the seven tiers
 * from Bronze to BlackDiamond. The switches differ only in how they treat any other value, so
 * callers of the two throwing methods may want to run Normalize first.
 */
using System;
using TAPI = BRITEVEX.TextResources.AppResources;
namespace BRITEVEX.Trs.API.Model.Loyalty
{
    public static class TotalRewardsSocialStatusExtension
    {
        public static string ToState(this LoyaltyStatus status)
        {
            switch (status)
            {
                case LoyaltyStatus.Bronze: return "ShowBronze";
                case LoyaltyStatus.Silver: return "ShowSilver";
                case LoyaltyStatus.Gold: return "ShowGold";
                case LoyaltyStatus.Platinum: return "ShowPlatinum";
                case LoyaltyStatus.Diamond: return "ShowDiamond";
                case LoyaltyStatus.RoyalDiamond: return "ShowRoyalDiamond";
                case LoyaltyStatus.BlackDiamond: return "ShowBlackDiamond";
                // Any other value, such as an int cast outside the enum, falls back to ShowDefault
                // instead of throwing.
                default: return "ShowDefault";
            }
        }

        /// <summary>
        /// Returns each tier's enum name as a string; unlike ToState, an unlisted value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string ToStatusStateId(this LoyaltyStatus status)
        {
            switch (status)
            {
                case LoyaltyStatus.Bronze: return "Bronze";
                case LoyaltyStatus.Silver: return "Silver";
                case LoyaltyStatus.Gold: return "Gold";
                case LoyaltyStatus.Platinum: return "Platinum";
                case LoyaltyStatus.Diamond: return "Diamond";
                case LoyaltyStatus.RoyalDiamond: return "RoyalDiamond";
                case LoyaltyStatus.BlackDiamond: return "BlackDiamond";
                default:
                    throw new ArgumentOutOfRangeException(nameof(status));
            }
        }

        [Obsolete("Please avoid using this method because it contains texts from translations.json")]
        public static string ToStatusName(this LoyaltyStatus status)
        {
            switch (status)
            {
                case LoyaltyStatus.Bronze: return TAPI.PaymentPagePopup_StatusBronze;
                case LoyaltyStatus.Silver: return TAPI.PaymentPagePopup_StatusSilver;
                case LoyaltyStatus.Gold: return TAPI.PaymentPagePopup_StatusGold;
                case LoyaltyStatus.Platinum: return TAPI.PaymentPagePopup_StatusPlatinum;
                case LoyaltyStatus.Diamond: return TAPI.PaymentPagePopup_StatusDiamond;
                case LoyaltyStatus.RoyalDiamond: return TAPI.PaymentPagePopup_StatusRoyalDiamond;
                case LoyaltyStatus.BlackDiamond: return TAPI.PaymentPagePopup_StatusBlackDiamond;
                default:
                    throw new ArgumentOutOfRangeException(nameof(status));
            }
        }
    }
}
