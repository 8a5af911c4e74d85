namespace BRITEVEX.Shared.API.Model.Gifts
{
    public enum CouponType
    {
        Coins = 1,
        Spins5 = 2,
        Spins10 = 3,
        UserBonus = 4,
        // A collected user bonus as a gift: the gift page command (SPINBACK_BONUS) makes it with the bonus's id, the
        // arena's bottom panel (Ubext) reads it back; never a server coupon (UserBonus keeps its name in the coupon
        // routes). value chosen: no file of the sources gives it
        Ubext = 5,
        SPINBACK_BONUS = Ubext,
        FreeSpinsSharing = 6, // value chosen: no file of the sources gives it
        // The gift types as the arena's gifts popup names them: coins, 5 free spins, 10 free spins (the popup collects
        // both spin gifts alike; OpenGiftPageCommand counts 5 and 10 spins for ids 2 and 3).
        FreeCoins = Coins,
        FreeSpins = Spins5,
        FreePlayersToken = Spins10,
        // the arena's gift list item's names for the two spin gifts
        FreeSpins5 = Spins5,
        FreeSpins10 = Spins10,
    }
}
