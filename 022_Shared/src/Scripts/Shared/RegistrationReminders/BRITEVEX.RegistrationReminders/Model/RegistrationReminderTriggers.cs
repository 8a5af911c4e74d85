namespace BRITEVEX.RegistrationReminders.API.Model
{
    //! WARNING! Do not change numbers, because they are mapped to segments in our game profile database
    public enum RegistrationReminderTriggers
    {
        /// <summary>
        /// #1 trigger
        /// </summary>
        BackToLobbyFromMachine = 0,

        /// <summary>
        /// 11 and 23 achievements
        /// </summary>
        FiveInRow = 1,

        /// <summary>
        /// When user sends gif via Facebook, Whatsapp or Email
        /// </summary>
        ShareGift = 2,

        /// <summary>
        /// When user posted own promotion to Facebook/Whatsapp/etc
        /// </summary>
        PromotionSharing = 3,

        /// <summary>
        /// Collect 8 slotocards to max slotobook
        /// </summary>
        SlotoCards = 4,

        /// <summary>
        /// When user opens gift and click 'Share with friends' button
        /// </summary>
        MysteryGift = 5,

        /// <summary>
        /// Mega bonus sweepstakes
        /// </summary>
        MegaBonus = 6,

        /// <summary>
        /// When completed some specific lotto stage
        /// </summary>
        LottoBonus = 7,

        Feature = 8, // value chosen
        ShareButtonClicked = 9, // value chosen

        AfterXInRow = FiveInRow,
        Sharing = PromotionSharing,
        SharingWindow = PromotionSharing,
        SlotFeature = LottoBonus,
        GameFeature = Feature,
        ShareStarDiceBonus = 10, // value chosen
        Lower = PromotionSharing,
        SpecialEvent = 11, // value chosen
        MoneyWinSharing = Feature,
        BonusWon = LottoBonus,
    }
}
