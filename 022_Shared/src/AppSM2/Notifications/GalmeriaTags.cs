/*
 * Builds the list of string tag codes that describe a user for notifications. The codes come from
 * four inputs: account kind, payer status, time since last payment and loyalty tier.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Shared.Notifications
{
    public static class GalmeriaTags
    {
        public const string FbUser = "31";
        public const string SaUser = "32";

        public const string Payer = "41";
        public const string NotPayer = "42";

        public const string PassedOneWeekSinceLastPayment = "51";
        public const string NotPassedOneWeekSinceLastPayment = "52";

        /// <summary>
        /// Tier codes rise from 21 for Bronze to 26 for RoyalDiamond.
        /// </summary>
        public const string RoyalDiamondSrStatus = "26";
        public const string DiamondSrStatus = "25";
        public const string PlatimunSrStatus = "24";
        public const string GoldSrStatus = "23";
        public const string SilverSrStatus = "22";
        public const string BronzeSrStatus = "21";

        /// <summary>
        /// The result order is fixed: account kind, payer flag, the payment-age tag for payers
        /// only, then the tier tag. Example: a social-network payer who paid within the week, at
        /// Gold tier, gets 31, 41, 52, 23.
        /// </summary>
        public static IList<string> GetTags(bool isSocialNetwork, bool isPayer, bool isOneWeekSinceLastPayment, LoyaltyStatus loyaltyStatus)
        {
            var tagsList = new List<string>
                                {
                                    isSocialNetwork ? FbUser : SaUser,
                                    isPayer ? Payer : NotPayer
                                };

            // Non-payers get neither 51 nor 52, so isOneWeekSinceLastPayment is ignored for them.
            if (isPayer)
            {
                tagsList.Add(isOneWeekSinceLastPayment
                                 ? PassedOneWeekSinceLastPayment
                                 : NotPassedOneWeekSinceLastPayment);
            }

            // A LoyaltyStatus with no case here adds no tier tag, so the list holds two to four
            // entries.
            switch (loyaltyStatus)
            {
                case LoyaltyStatus.Bronze:
                    tagsList.Add(BronzeSrStatus);
                    break;
                case LoyaltyStatus.Silver:
                    tagsList.Add(SilverSrStatus);
                    break;
                case LoyaltyStatus.Gold:
                    tagsList.Add(GoldSrStatus);
                    break;
                case LoyaltyStatus.Platinum:
                    tagsList.Add(PlatimunSrStatus);
                    break;
                case LoyaltyStatus.Diamond:
                    tagsList.Add(DiamondSrStatus);
                    break;
                case LoyaltyStatus.RoyalDiamond:
                    tagsList.Add(RoyalDiamondSrStatus);
                    break;

            }

            return tagsList;
        }
    }
}
