/*
 * Converts a LoyaltyStatus into the state-machine event name and the display text that the popup
 * posts and shows for it.
 */
using System;
using Evtero;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Shared.TotalRewardsSocial.UI
{
    public static class TotalRewardsSocialStatusExtension
    {
        /// <summary>
        /// Unlisted values map to "ShowDefault" instead of throwing. The string returns rely on an
        /// implicit conversion to FastString.
        /// </summary>
        public static FastString ToState(this LoyaltyStatus status) 
        {
            switch (status)
            {
                case LoyaltyStatus.Bronze: 
                    return "ShowBronze";
                case LoyaltyStatus.Silver: 
                    return "ShowSilver";
                case LoyaltyStatus.Gold: 
                    return "ShowGold";
                case LoyaltyStatus.Platinum: 
                    return "ShowPlatinum";
                case LoyaltyStatus.Diamond: 
                    return "ShowDiamond";
                case LoyaltyStatus.RoyalDiamond: 
                    return "ShowRoyalDiamond";
                default:
                    return "ShowDefault";
            }
        }

        /// <summary>
        /// The five single-word tiers use their enum name, so Gold gives "Gold", while RoyalDiamond
        /// needs a space. Unlike ToState, any other value throws.
        /// </summary>
        public static string ToStatusName(this LoyaltyStatus status)
        {
            switch (status)
            {
                case LoyaltyStatus.Bronze: 
                case LoyaltyStatus.Silver: 
                case LoyaltyStatus.Gold: 
                case LoyaltyStatus.Platinum: 
                case LoyaltyStatus.Diamond:
                    return status.ToString();
                case LoyaltyStatus.RoyalDiamond: 
                    return "Royal Diamond";
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }

    }
}
