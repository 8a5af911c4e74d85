/*
 * Coupon kinds numbered from 1, so the default zero matches no member; later members alias earlier
 * values.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public enum CouponType
    {
        Coins = 1,
        Spins5 = 2,
        Spins10 = 3,
        UserBonus = 4,
        // value chosen
        Ubext = 5,
        SPINBACK_BONUS = Ubext,
        FreeSpinsSharing = 6, // value chosen
        FreeCoins = Coins,
        FreeSpins = Spins5,
        /// <summary>
        /// FreePlayersToken shares 3 with Spins10.
        /// </summary>
        FreePlayersToken = Spins10,
        FreeSpins5 = Spins5,
        FreeSpins10 = Spins10,
    }
}
