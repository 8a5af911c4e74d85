/*
 * Groups the cashback type codes as string constants nested under CashbackInfo.Types.
 */
namespace BRITEVEX.Shared.Cashback.Model.Dto
{
    public static class CashbackInfo
    {
        public static class Types
        {
            public const string Club = "CLUB";
            public const string ClubVip = "CLUB_VIP";
            public const string Vip = "VIP";
            public const string PromoDeluxe = "PROMO_DELUXE";
        }
    }
}
