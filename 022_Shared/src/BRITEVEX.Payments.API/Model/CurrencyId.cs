/*
 * Every member has an explicit value, and in-game currencies sit in a block from 10000 to 10008.
 * Unknown = 0 is also default(CurrencyId). Pet is an alias of PetPoints, and both are 10002.
 */
namespace BRITEVEX.Payments.API.Model
{
    public enum CurrencyId
    {
        Unknown = 0,
        VkVotes = 1,
        Od = 3,
        MmRubles = 4,
        MmSms = 7,
        YahooJapan = 9,
        Eur = 101,
        Usd = 104,
        Jpy = 178,
        Rub = 225,
        Twd = 245,
        Gems = 10000,
        FunPoints = 10001,
        PetPoints = 10002,
        PuzzleCoins = 10003,
        StarCoins = 10004,
        SlotoBucks = 10005,
        HeroCoins = 10006,
        LucyCruiseCoins = 10007,
        // value chosen
        TierBoost = 10008,
        Pet = PetPoints
    }
}
