namespace BRITEVEX.Shared.Notifications
{
    public enum LocalMessageTypes
    {
        PlayLottoBonus = 0,

        LastChancePlayLottoBonus,

        CollectSpecialBonusNow,

        BoosterTakeAdvantage,

        // the star dice hourly bonus's push (SessionTrackingService); value chosen: no file of the sources gives it
        CollectStarDiceBonusNow
    }
}
