/*
 * Local message types 0 to 4, PlayLottoBonus through CollectStarDiceBonusNow.
 */
namespace BRITEVEX.Shared.Notifications
{
    public enum LocalMessageTypes
    {
        PlayLottoBonus = 0,

        LastChancePlayLottoBonus,

        CollectSpecialBonusNow,

        BoosterTakeAdvantage,

        // value chosen
        CollectStarDiceBonusNow
    }
}
