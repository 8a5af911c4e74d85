/*
 * Reward SKU ids backed by long; most are small numbers with gaps between them, while
 * CommunalJackpotMiniGame and Unknown are 200017 and 200018.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public enum AdventuresRewardSkuIdType : long
    {
        CoinsReward = 0,
        WhiteWedgeBonanzaBooster = 26,
        LevelBlastBooster = 27,
        DiceBooster = 35,
        SlotoCardsReward = 43,
        ChooseYourPromo = 69,
        MiniGame = 74,
        SicBo = 115,
        CommunalJackpotMiniGame = 200017,
        Unknown = 200018
    }
}
