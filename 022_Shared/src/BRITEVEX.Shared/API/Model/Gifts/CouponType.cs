namespace BRITEVEX.Shared.API.Model.Gifts
{
    public enum CouponType
    {
        Coins = 1,
        Spins5 = 2,
        Spins10 = 3,
        UserBonus = 4,
        // value chosen: no file of the first commit gives it
        FreeSpinsSharing = 5,
    }
}
