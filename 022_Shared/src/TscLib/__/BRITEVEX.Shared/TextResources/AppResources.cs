/*
 * Maps resource keys to display text for this slice of the static partial AppResources class. Each
 * entry is a pair: a get-only key property ending in Field, set once from a string literal when
 * the class's static initializers run, and a same-named expression-bodied property that passes
 * that key to TranslateString, a static member of this class, on every read. Callers read the
 * translated property when they want display text, or the Field property when they want the raw
 * key. Apart from the key literals, nothing is stored here, so the order in which properties are
 * read makes no difference to what they return.
 */
using Evtero.Components;
using Evtero.Tools.AutofacExtensions;
using SM.MultiLanguage.API;
using XLog;
namespace BRITEVEX.TextResources
{
    /// <summary>
    ///  The general TextResources class.
    /// </summary>
    public static partial class AppResources
    {
        /// <summary>
        /// Reads through its key property rather than a literal, so the key it looks up can only
        /// change where that key property is declared. Like every expression-bodied property here,
        /// it keeps no result, and TranslateString runs again each time the property is read.
        /// </summary>
        public static string SlotoCards_AlbumTitle => TranslateString(SlotoCards_AlbumTitleField);
        /// <summary>
        /// Key properties are get-only auto-properties with initializers, so each receives its
        /// literal once during static initialization and cannot be reassigned afterwards. Reading
        /// one returns the key itself, here "SlotoCards_BigCard_Line1_NoSendMessage", never
        /// translated text, so binding display text to a Field property would show the raw key.
        /// </summary>
        public static string SlotoCards_BigCard_Line1_NoSendMessageField { get; } = "SlotoCards_BigCard_Line1_NoSendMessage";

        /// <summary>
        /// Trace: reading SlotoCards_BigCard_Line1_NoSendMessage reads the key property above, gets
        /// "SlotoCards_BigCard_Line1_NoSendMessage", and returns whatever TranslateString yields
        /// for that string. Because this property is computed on read instead of initialized,
        /// declaring it before or after its key property has no effect on static initialization
        /// order.
        /// </summary>
        public static string SlotoCards_BigCard_Line1_NoSendMessage => TranslateString(SlotoCards_BigCard_Line1_NoSendMessageField);
        /// <summary>
        /// Line1 and Line2 of this message are separate keys, so each line is translated on its
        /// own, and combining them is left to the caller; this class holds no joining logic.
        /// </summary>
        public static string SlotoCards_BigCard_Line2_NoSendMessageField { get; } = "SlotoCards_BigCard_Line2_NoSendMessage";

        public static string SlotoCards_BigCard_Line2_NoSendMessage => TranslateString(SlotoCards_BigCard_Line2_NoSendMessageField);
        public static string SlotoCards_Card_AskYourClanField { get; } = "SlotoCards_Card_AskYourClan";

        public static string SlotoCards_Card_AskYourClan => TranslateString(SlotoCards_Card_AskYourClanField);
        public static string SlotoCards_Card_NotTradableField { get; } = "SlotoCards_Card_NotTradable";

        public static string SlotoCards_Card_NotTradable => TranslateString(SlotoCards_Card_NotTradableField);
        public static string SlotoCards_Card_RequestSentField { get; } = "SlotoCards_Card_RequestSent";

        public static string SlotoCards_Card_RequestSent => TranslateString(SlotoCards_Card_RequestSentField);
        /// <summary>
        /// Line2 and Line3 of the config error are independent keys: changing the literal for one
        /// leaves the other's lookup untouched, and reading both costs two TranslateString calls.
        /// </summary>
        public static string SlotoCards_ErrorConfig_Line2Field { get; } = "SlotoCards_ErrorConfig_Line2";

        public static string SlotoCards_ErrorConfig_Line2 => TranslateString(SlotoCards_ErrorConfig_Line2Field);
        public static string SlotoCards_ErrorConfig_Line3Field { get; } = "SlotoCards_ErrorConfig_Line3";

        public static string SlotoCards_ErrorConfig_Line3 => TranslateString(SlotoCards_ErrorConfig_Line3Field);
        /// <summary>
        /// Each key literal copies its translated property's name exactly, underscores and case
        /// included. Changing the literal changes what TranslateString receives, while renaming
        /// only the C# properties leaves the lookup unchanged.
        /// </summary>
        public static string SlotoCards_GalleryPrizeItem_All_Star_PackField { get; } = "SlotoCards_GalleryPrizeItem_All_Star_Pack";

        public static string SlotoCards_GalleryPrizeItem_All_Star_Pack => TranslateString(SlotoCards_GalleryPrizeItem_All_Star_PackField);
        public static string SlotoCards_GalleryPrizeItem_InfoButtnTextField { get; } = "SlotoCards_GalleryPrizeItem_InfoButtnText";

        public static string SlotoCards_GalleryPrizeItem_InfoButtnText => TranslateString(SlotoCards_GalleryPrizeItem_InfoButtnTextField);
        /// <summary>
        /// The Upper variant is a key of its own and is not produced by upper-casing the
        /// InfoButtnText result in code, so its text depends entirely on what TranslateString
        /// returns for this key.
        /// </summary>
        public static string SlotoCards_GalleryPrizeItem_InfoButtnText_UpperField { get; } = "SlotoCards_GalleryPrizeItem_InfoButtnText_Upper";

        public static string SlotoCards_GalleryPrizeItem_InfoButtnText_Upper => TranslateString(SlotoCards_GalleryPrizeItem_InfoButtnText_UpperField);
        public static string SlotoCards_Header_SingleField { get; } = "SlotoCards_Header_Single";

        public static string SlotoCards_Header_Single => TranslateString(SlotoCards_Header_SingleField);
        /// <summary>
        /// Only the key reaches TranslateString, so this property returns the template text as
        /// translated, with no values inserted; any caller that fills the template does so after
        /// reading it.
        /// </summary>
        public static string SlotoCards_HeroesFirstAlbumSetMessageTemplateField { get; } = "SlotoCards_HeroesFirstAlbumSetMessageTemplate";

        public static string SlotoCards_HeroesFirstAlbumSetMessageTemplate => TranslateString(SlotoCards_HeroesFirstAlbumSetMessageTemplateField);
        /// <summary>
        /// The hero names here, including the HeroesRed_ and HeroesSanta_ groups, are flat keys;
        /// the underscores are part of each literal and give this class no grouping or nested
        /// lookup.
        /// </summary>
        public static string SlotoCards_HeroesGorillaField { get; } = "SlotoCards_HeroesGorilla";

        public static string SlotoCards_HeroesGorilla => TranslateString(SlotoCards_HeroesGorillaField);
        public static string SlotoCards_HeroesLionField { get; } = "SlotoCards_HeroesLion";

        public static string SlotoCards_HeroesLion => TranslateString(SlotoCards_HeroesLionField);
        public static string SlotoCards_HeroesRed_KingOfGoldField { get; } = "SlotoCards_HeroesRed_KingOfGold";

        public static string SlotoCards_HeroesRed_KingOfGold => TranslateString(SlotoCards_HeroesRed_KingOfGoldField);
        public static string SlotoCards_HeroesRed_MontezumaField { get; } = "SlotoCards_HeroesRed_Montezuma";

        public static string SlotoCards_HeroesRed_Montezuma => TranslateString(SlotoCards_HeroesRed_MontezumaField);
        public static string SlotoCards_HeroesRed_WildQueenField { get; } = "SlotoCards_HeroesRed_WildQueen";

        public static string SlotoCards_HeroesRed_WildQueen => TranslateString(SlotoCards_HeroesRed_WildQueenField);
        public static string SlotoCards_HeroesSanta_ClausField { get; } = "SlotoCards_HeroesSanta_Claus";

        public static string SlotoCards_HeroesSanta_Claus => TranslateString(SlotoCards_HeroesSanta_ClausField);
        public static string SlotoCards_HeroesSanta_ElvesField { get; } = "SlotoCards_HeroesSanta_Elves";

        public static string SlotoCards_HeroesSanta_Elves => TranslateString(SlotoCards_HeroesSanta_ElvesField);
        public static string SlotoCards_HeroesSanta_RudolphField { get; } = "SlotoCards_HeroesSanta_Rudolph";

        public static string SlotoCards_HeroesSanta_Rudolph => TranslateString(SlotoCards_HeroesSanta_RudolphField);
        public static string SlotoCards_HeroesWolfField { get; } = "SlotoCards_HeroesWolf";

        public static string SlotoCards_HeroesWolf => TranslateString(SlotoCards_HeroesWolfField);
        /// <summary>
        /// Key and result are both plain strings; any per-day limit value the message refers to is
        /// not supplied by this property and has to be added by the caller.
        /// </summary>
        public static string SlotoCards_PerDay_LimitMessageField { get; } = "SlotoCards_PerDay_LimitMessage";

        public static string SlotoCards_PerDay_LimitMessage => TranslateString(SlotoCards_PerDay_LimitMessageField);
        public static string SlotoCards_Prizes_TitleField { get; } = "SlotoCards_Prizes_Title";

        public static string SlotoCards_Prizes_Title => TranslateString(SlotoCards_Prizes_TitleField);
        public static string SlotoCards_SetBenefitBadgeTxtField { get; } = "SlotoCards_SetBenefitBadgeTxt";

        public static string SlotoCards_SetBenefitBadgeTxt => TranslateString(SlotoCards_SetBenefitBadgeTxtField);
        public static string SlotoCards_SetRewardField { get; } = "SlotoCards_SetReward";

        public static string SlotoCards_SetReward => TranslateString(SlotoCards_SetRewardField);
        public static string SlotoCards_ShowMe_ProblemField { get; } = "SlotoCards_ShowMe_Problem";

        public static string SlotoCards_ShowMe_Problem => TranslateString(SlotoCards_ShowMe_ProblemField);
        public static string SlotoCards_StarterKit_FirstRewardTextField { get; } = "SlotoCards_StarterKit_FirstRewardText";

        public static string SlotoCards_StarterKit_FirstRewardText => TranslateString(SlotoCards_StarterKit_FirstRewardTextField);
        /// <summary>
        /// Album, collection and set button texts are three separate keys, so each can be
        /// translated differently, and the caller picks the property that matches the item being
        /// shown.
        /// </summary>
        public static string SlotoCards_SweepstakesAlbumItemButtonTextField { get; } = "SlotoCards_SweepstakesAlbumItemButtonText";

        public static string SlotoCards_SweepstakesAlbumItemButtonText => TranslateString(SlotoCards_SweepstakesAlbumItemButtonTextField);
        public static string SlotoCards_SweepstakesCollectionItemButtonTextField { get; } = "SlotoCards_SweepstakesCollectionItemButtonText";

        public static string SlotoCards_SweepstakesCollectionItemButtonText => TranslateString(SlotoCards_SweepstakesCollectionItemButtonTextField);
        public static string SlotoCards_SweepstakesSetItemButtonTextField { get; } = "SlotoCards_SweepstakesSetItemButtonText";

        public static string SlotoCards_SweepstakesSetItemButtonText => TranslateString(SlotoCards_SweepstakesSetItemButtonTextField);
        /// <summary>
        /// Where a pair sits in the file has no effect on its behavior; each key property and its
        /// translated property stand alone and depend on nothing declared around them.
        /// </summary>
        public static string SlotoStories_Out_Of_Great_ChoiceField { get; } = "SlotoStories_Out_Of_Great_Choice";

        public static string SlotoStories_Out_Of_Great_Choice => TranslateString(SlotoStories_Out_Of_Great_ChoiceField);
        public static string Sloto_Bucks_All_CollectedField { get; } = "Sloto_Bucks_All_Collected";

        public static string Sloto_Bucks_All_Collected => TranslateString(Sloto_Bucks_All_CollectedField);
        public static string Sloto_Bucks_Balance_Not_DecreasedField { get; } = "Sloto_Bucks_Balance_Not_Decreased";

        public static string Sloto_Bucks_Balance_Not_Decreased => TranslateString(Sloto_Bucks_Balance_Not_DecreasedField);
        public static string Sloto_Bucks_Compensation_Gift_LabelField { get; } = "Sloto_Bucks_Compensation_Gift_Label";

        public static string Sloto_Bucks_Compensation_Gift_Label => TranslateString(Sloto_Bucks_Compensation_Gift_LabelField);
        public static string Sloto_Bucks_Gift_UnavailableField { get; } = "Sloto_Bucks_Gift_Unavailable";

        public static string Sloto_Bucks_Gift_Unavailable => TranslateString(Sloto_Bucks_Gift_UnavailableField);
        public static string Sloto_Bucks_Purchase_Error_Low_BalanceField { get; } = "Sloto_Bucks_Purchase_Error_Low_Balance";

        public static string Sloto_Bucks_Purchase_Error_Low_Balance => TranslateString(Sloto_Bucks_Purchase_Error_Low_BalanceField);
        public static string Sloto_Bucks_Reward_NameField { get; } = "Sloto_Bucks_Reward_Name";

        public static string Sloto_Bucks_Reward_Name => TranslateString(Sloto_Bucks_Reward_NameField);
        /// <summary>
        /// Renvatra and Renvatra_Team are distinct keys even though one name begins with the other;
        /// each literal is passed to TranslateString in full, so neither lookup falls back to the
        /// other.
        /// </summary>
        public static string RenvatraField { get; } = "Renvatra";

        public static string Renvatra => TranslateString(RenvatraField);
        public static string Renvatra_TeamField { get; } = "Renvatra_Team";

        public static string Renvatra_Team => TranslateString(Renvatra_TeamField);
        /// <summary>
        /// SnakeExpiredPlural and SnakeExpiredSingular are separate keys and nothing here chooses
        /// between them. For 1 day left versus 3 days left, the caller must read the matching
        /// property, because no count is ever passed in.
        /// </summary>
        public static string SnakeExpiredInDaysLeftField { get; } = "SnakeExpiredInDaysLeft";

        public static string SnakeExpiredInDaysLeft => TranslateString(SnakeExpiredInDaysLeftField);
        public static string SnakeExpiredPluralField { get; } = "SnakeExpiredPlural";

        public static string SnakeExpiredPlural => TranslateString(SnakeExpiredPluralField);
        public static string SnakeExpiredSingularField { get; } = "SnakeExpiredSingular";

        public static string SnakeExpiredSingular => TranslateString(SnakeExpiredSingularField);
        public static string Snake_AreYouSure_RollsSavedField { get; } = "Snake_AreYouSure_RollsSaved";

        public static string Snake_AreYouSure_RollsSaved => TranslateString(Snake_AreYouSure_RollsSavedField);
        /// <summary>
        /// Entries that name an amount return text only; no number is passed to TranslateString, so
        /// any amount shown with this text is combined with it outside this property.
        /// </summary>
        public static string Snake_CoinsPrize_WinAmountField { get; } = "Snake_CoinsPrize_WinAmount";

        public static string Snake_CoinsPrize_WinAmount => TranslateString(Snake_CoinsPrize_WinAmountField);
        public static string Snake_DicePrize_DescriptionField { get; } = "Snake_DicePrize_Description";

        public static string Snake_DicePrize_Description => TranslateString(Snake_DicePrize_DescriptionField);
        public static string Snake_DicePrize_PlusDicesField { get; } = "Snake_DicePrize_PlusDices";

        public static string Snake_DicePrize_PlusDices => TranslateString(Snake_DicePrize_PlusDicesField);
        public static string Snake_DiceReceived_RollsAmountField { get; } = "Snake_DiceReceived_RollsAmount";

        public static string Snake_DiceReceived_RollsAmount => TranslateString(Snake_DiceReceived_RollsAmountField);
        public static string Snake_Dice_LeftRollsField { get; } = "Snake_Dice_LeftRolls";

        public static string Snake_Dice_LeftRolls => TranslateString(Snake_Dice_LeftRollsField);
        public static string Snake_FinalPrize_BoardNameField { get; } = "Snake_FinalPrize_BoardName";

        public static string Snake_FinalPrize_BoardName => TranslateString(Snake_FinalPrize_BoardNameField);
        public static string Snake_FinalPrize_WinAmountField { get; } = "Snake_FinalPrize_WinAmount";

        public static string Snake_FinalPrize_WinAmount => TranslateString(Snake_FinalPrize_WinAmountField);
        /// <summary>
        /// The general error popup's title, first line and second line are three keys read
        /// independently; showing the whole popup means three property reads and three
        /// TranslateString calls.
        /// </summary>
        public static string Snake_GeneralErrorPopup_LineOneField { get; } = "Snake_GeneralErrorPopup_LineOne";

        public static string Snake_GeneralErrorPopup_LineOne => TranslateString(Snake_GeneralErrorPopup_LineOneField);
        public static string Snake_GeneralErrorPopup_LineTwoField { get; } = "Snake_GeneralErrorPopup_LineTwo";

        public static string Snake_GeneralErrorPopup_LineTwo => TranslateString(Snake_GeneralErrorPopup_LineTwoField);
        public static string Snake_GeneralErrorPopup_TitleField { get; } = "Snake_GeneralErrorPopup_Title";

        public static string Snake_GeneralErrorPopup_Title => TranslateString(Snake_GeneralErrorPopup_TitleField);
        public static string Snake_MachinesPanel_FillBarField { get; } = "Snake_MachinesPanel_FillBar";

        public static string Snake_MachinesPanel_FillBar => TranslateString(Snake_MachinesPanel_FillBarField);
        public static string Snake_MachinesPanel_RollSavedField { get; } = "Snake_MachinesPanel_RollSaved";

        public static string Snake_MachinesPanel_RollSaved => TranslateString(Snake_MachinesPanel_RollSavedField);
        public static string Snake_Map_ChallengeRewardField { get; } = "Snake_Map_ChallengeReward";

        public static string Snake_Map_ChallengeReward => TranslateString(Snake_Map_ChallengeRewardField);
        public static string Snake_Map_RollsLeftField { get; } = "Snake_Map_RollsLeft";

        public static string Snake_Map_RollsLeft => TranslateString(Snake_Map_RollsLeftField);
        public static string Snake_TopPanel_RewardField { get; } = "Snake_TopPanel_Reward";

        public static string Snake_TopPanel_Reward => TranslateString(Snake_TopPanel_RewardField);
        public static string Snake_WallTrade_DiceRollField { get; } = "Snake_WallTrade_DiceRoll";

        public static string Snake_WallTrade_DiceRoll => TranslateString(Snake_WallTrade_DiceRollField);
        public static string Snake_WallTrade_OneDiceRollField { get; } = "Snake_WallTrade_OneDiceRoll";

        public static string Snake_WallTrade_OneDiceRoll => TranslateString(Snake_WallTrade_OneDiceRollField);
        /// <summary>
        /// The lowercase "text" suffix is carried verbatim into the key literal, so
        /// "SocialLift_ConnectionPopup_text" and a literal ending in "Text" would be different
        /// strings passed to TranslateString.
        /// </summary>
        public static string SocialLift_ConnectionPopup_textField { get; } = "SocialLift_ConnectionPopup_text";

        public static string SocialLift_ConnectionPopup_text => TranslateString(SocialLift_ConnectionPopup_textField);
        /// <summary>
        /// As with the other template keys, only the key is supplied here; whatever user name the
        /// template is meant to hold is inserted by the caller after the translated text is
        /// returned.
        /// </summary>
        public static string SocialUserNameTemplateField { get; } = "SocialUserNameTemplate";

        public static string SocialUserNameTemplate => TranslateString(SocialUserNameTemplateField);
        public static string Social_Bonus_Reward_Coins_TextField { get; } = "Social_Bonus_Reward_Coins_Text";

        public static string Social_Bonus_Reward_Coins_Text => TranslateString(Social_Bonus_Reward_Coins_TextField);
        public static string Social_become_rewards_vipField { get; } = "Social_become_rewards_vip";

        public static string Social_become_rewards_vip => TranslateString(Social_become_rewards_vipField);
        public static string Social_bonusField { get; } = "Social_bonus";

        public static string Social_bonus => TranslateString(Social_bonusField);
        public static string Social_level_upField { get; } = "Social_level_up";

        public static string Social_level_up => TranslateString(Social_level_upField);
        public static string Social_mega_bonusField { get; } = "Social_mega_bonus";

        public static string Social_mega_bonus => TranslateString(Social_mega_bonusField);
        public static string Social_mega_winField { get; } = "Social_mega_win";

        public static string Social_mega_win => TranslateString(Social_mega_winField);
        public static string Social_multiple_symbolsField { get; } = "Social_multiple_symbols";

        public static string Social_multiple_symbols => TranslateString(Social_multiple_symbolsField);
        public static string Social_rewards_membersField { get; } = "Social_rewards_members";

        public static string Social_rewards_members => TranslateString(Social_rewards_membersField);
        public static string Social_rewards_vip_membersField { get; } = "Social_rewards_vip_members";

        public static string Social_rewards_vip_members => TranslateString(Social_rewards_vip_membersField);
        public static string Social_slotField { get; } = "Social_slot";

        public static string Social_slot => TranslateString(Social_slotField);
        public static string Social_won_coins_tournamania_contentField { get; } = "Social_won_coins_tournamania_content";

        public static string Social_won_coins_tournamania_content => TranslateString(Social_won_coins_tournamania_contentField);
        public static string Social_won_coins_tournamania_titleField { get; } = "Social_won_coins_tournamania_title";

        public static string Social_won_coins_tournamania_title => TranslateString(Social_won_coins_tournamania_titleField);
        /// <summary>
        /// Each read returns a fresh TranslateString result. A caller that stores the returned
        /// string keeps that value and does not pick up anything TranslateString would return on a
        /// later read.
        /// </summary>
        public static string SomethingWentWrongField { get; } = "SomethingWentWrong";

        public static string SomethingWentWrong => TranslateString(SomethingWentWrongField);
        public static string SpecialPromotionSharingField { get; } = "SpecialPromotionSharing";

        public static string SpecialPromotionSharing => TranslateString(SpecialPromotionSharingField);
        public static string SpecialPromotionSharingTitleField { get; } = "SpecialPromotionSharingTitle";

        public static string SpecialPromotionSharingTitle => TranslateString(SpecialPromotionSharingTitleField);
        public static string StampCardCompleteRewardTextField { get; } = "StampCardCompleteRewardText";

        public static string StampCardCompleteRewardText => TranslateString(StampCardCompleteRewardTextField);
        public static string StampCardUnlockField { get; } = "StampCardUnlock";

        public static string StampCardUnlock => TranslateString(StampCardUnlockField);
        public static string StampCardsCantLoadMessageField { get; } = "StampCardsCantLoadMessage";

        public static string StampCardsCantLoadMessage => TranslateString(StampCardsCantLoadMessageField);
        public static string StampCardsCantLoadTitleField { get; } = "StampCardsCantLoadTitle";

        public static string StampCardsCantLoadTitle => TranslateString(StampCardsCantLoadTitleField);
        public static string StampCardsGCPBonusTitleField { get; } = "StampCardsGCPBonusTitle";

        public static string StampCardsGCPBonusTitle => TranslateString(StampCardsGCPBonusTitleField);
        public static string StarDiceBonusSharingField { get; } = "StarDiceBonusSharing";

        public static string StarDiceBonusSharing => TranslateString(StarDiceBonusSharingField);
        public static string StarDiceBonusSharingTitleField { get; } = "StarDiceBonusSharingTitle";

        public static string StarDiceBonusSharingTitle => TranslateString(StarDiceBonusSharingTitleField);
        /// <summary>
        /// The percentage this text refers to is not an input here; StarDice_PercentMore passes
        /// only its key, and combining it with a number happens wherever the text is used.
        /// </summary>
        public static string StarDice_PercentMoreField { get; } = "StarDice_PercentMore";

        public static string StarDice_PercentMore => TranslateString(StarDice_PercentMoreField);
        public static string StarDice_XTodayField { get; } = "StarDice_XToday";

        public static string StarDice_XToday => TranslateString(StarDice_XTodayField);
        public static string StarDice_WinTxtField { get; } = "StarDice_WinTxt";

        public static string StarDice_WinTxt => TranslateString(StarDice_WinTxtField);
        public static string Star_Dice_Booster_PrizeField { get; } = "Star_Dice_Booster_Prize";

        public static string Star_Dice_Booster_Prize => TranslateString(Star_Dice_Booster_PrizeField);
        public static string StatusPointsField { get; } = "StatusPoints";

        public static string StatusPoints => TranslateString(StatusPointsField);
        public static string StoreBonus_BonusAmountTextField { get; } = "StoreBonus_BonusAmountText";

        /// <summary>
        /// StoreBonus_BonusAmountText and its Upper counterpart are translated separately; editing
        /// one key's literal leaves the other untouched, and the caller decides which of the two to
        /// show.
        /// </summary>
        public static string StoreBonus_BonusAmountText => TranslateString(StoreBonus_BonusAmountTextField);
        public static string StoreBonus_BonusAmountTextUpperField { get; } = "StoreBonus_BonusAmountTextUpper";

        public static string StoreBonus_BonusAmountTextUpper => TranslateString(StoreBonus_BonusAmountTextUpperField);
        public static string StoreBonus_BonusPromoAmountTextField { get; } = "StoreBonus_BonusPromoAmountText";

        public static string StoreBonus_BonusPromoAmountText => TranslateString(StoreBonus_BonusPromoAmountTextField);
        public static string Story_Style_StayField { get; } = "Story_Style_Stay";

        public static string Story_Style_Stay => TranslateString(Story_Style_StayField);
        public static string Story_Style_YesField { get; } = "Story_Style_Yes";

        public static string Story_Style_Yes => TranslateString(Story_Style_YesField);
        public static string Super_Dash_Gift_NameField { get; } = "Super_Dash_Gift_Name";

        public static string Super_Dash_Gift_Name => TranslateString(Super_Dash_Gift_NameField);
        public static string TastyWild_NumStarsField { get; } = "TastyWild_NumStars";

        public static string TastyWild_NumStars => TranslateString(TastyWild_NumStarsField);
        public static string TastyWild_NumStarsCollectField { get; } = "TastyWild_NumStarsCollect";

        public static string TastyWild_NumStarsCollect => TranslateString(TastyWild_NumStarsCollectField);
        /// <summary>
        /// For single-word keys such as There, To and Triple, the property name and key literal are
        /// the same word, so reading ThereField returns "There" untranslated while reading There
        /// returns the translation.
        /// </summary>
        public static string ThereField { get; } = "There";

        public static string There => TranslateString(ThereField);
        /// <summary>
        /// Two naming styles cover day counts: TimerDaysPlural/TimerDaysSingular and
        /// Timer_Day/Timer_Days are four different literals, so switching from one style to the
        /// other changes the key TranslateString receives.
        /// </summary>
        public static string TimerDaysPluralField { get; } = "TimerDaysPlural";

        public static string TimerDaysPlural => TranslateString(TimerDaysPluralField);
        public static string TimerDaysSingularField { get; } = "TimerDaysSingular";

        public static string TimerDaysSingular => TranslateString(TimerDaysSingularField);
        public static string Timer_DayField { get; } = "Timer_Day";

        public static string Timer_Day => TranslateString(Timer_DayField);
        public static string Timer_DaysField { get; } = "Timer_Days";

        public static string Timer_Days => TranslateString(Timer_DaysField);
        /// <summary>
        /// TitleSorry follows the same pattern as every pair in the class: the key property is
        /// fixed at static initialization, and the translated property runs TranslateString on each
        /// read.
        /// </summary>
        public static string TitleSorryField { get; } = "TitleSorry";

        public static string TitleSorry => TranslateString(TitleSorryField);
        public static string Title_1HRPowerField { get; } = "Title_1HRPower";

        public static string Title_1HRPower => TranslateString(Title_1HRPowerField);
        public static string Title_SlotoCardsField { get; } = "Title_SlotoCards";

        public static string Title_SlotoCards => TranslateString(Title_SlotoCardsField);
        public static string ToField { get; } = "To";

        public static string To => TranslateString(ToField);
        /// <summary>
        /// The trailing digits are literal key text: ALevelThatEndsWith0 and ALevelThatEndsWith3
        /// are separate entries, and nothing here works out either one from a level number; the
        /// caller must choose between them.
        /// </summary>
        public static string Top_line_ALevelThatEndsWith0Field { get; } = "Top_line_ALevelThatEndsWith0";

        public static string Top_line_ALevelThatEndsWith0 => TranslateString(Top_line_ALevelThatEndsWith0Field);
        public static string Top_line_ALevelThatEndsWith3Field { get; } = "Top_line_ALevelThatEndsWith3";

        public static string Top_line_ALevelThatEndsWith3 => TranslateString(Top_line_ALevelThatEndsWith3Field);
        public static string Top_line_BonusWhenYouRichField { get; } = "Top_line_BonusWhenYouRich";

        public static string Top_line_BonusWhenYouRich => TranslateString(Top_line_BonusWhenYouRichField);
        /// <summary>
        /// "X10" is part of the key string, not a multiplier computed in code; this property
        /// returns the translated text for the key "Top_line_GetX10" as it stands.
        /// </summary>
        public static string Top_line_GetX10Field { get; } = "Top_line_GetX10";

        public static string Top_line_GetX10 => TranslateString(Top_line_GetX10Field);
        public static string Tournamania_AllPrizesPlaceField { get; } = "Tournamania_AllPrizesPlace";

        public static string Tournamania_AllPrizesPlace => TranslateString(Tournamania_AllPrizesPlaceField);
        /// <summary>
        /// The returned value is the translated text for this key; nothing in this class applies it
        /// to a date, so any use as a format pattern belongs to the caller.
        /// </summary>
        public static string Tournamania_DateFormatField { get; } = "Tournamania_DateFormat";

        public static string Tournamania_DateFormat => TranslateString(Tournamania_DateFormatField);
        public static string Tournamania_OpenFromLevelShortField { get; } = "Tournamania_OpenFromLevelShort";

        public static string Tournamania_OpenFromLevelShort => TranslateString(Tournamania_OpenFromLevelShortField);
        /// <summary>
        /// Literals are passed exactly as written, so the lowercase "level" in
        /// Tournamania_OpenFromlevelLong and the uppercase "Level" in the Short key above are
        /// different strings in both the property names and the keys.
        /// </summary>
        public static string Tournamania_OpenFromlevelLongField { get; } = "Tournamania_OpenFromlevelLong";

        public static string Tournamania_OpenFromlevelLong => TranslateString(Tournamania_OpenFromlevelLongField);
        /// <summary>
        /// The Tournomania_ prefix is a different string from Tournamania_, so these icon-timer
        /// keys are separate lookups from the Tournamania_ keys above and cannot be swapped for
        /// them.
        /// </summary>
        public static string Tournomania_IconTimerDaysField { get; } = "Tournomania_IconTimerDays";

        public static string Tournomania_IconTimerDays => TranslateString(Tournomania_IconTimerDaysField);
        /// <summary>
        /// IconTimerOneDay and IconTimerDays are separate keys for one day and several days; as
        /// with the other singular/plural pairs, the caller picks the property based on the count.
        /// </summary>
        public static string Tournomania_IconTimerOneDayField { get; } = "Tournomania_IconTimerOneDay";

        public static string Tournomania_IconTimerOneDay => TranslateString(Tournomania_IconTimerOneDayField);
        public static string Tournomania_KeepPlayingField { get; } = "Tournomania_KeepPlaying";

        public static string Tournomania_KeepPlaying => TranslateString(Tournomania_KeepPlayingField);
        public static string TripleField { get; } = "Triple";

        public static string Triple => TranslateString(TripleField);
        /// <summary>
        /// The trivia titles and texts are paired keys; TriviaGiftBonusText and
        /// TriviaGiftBonusTitle are translated by separate reads, so one can change without the
        /// other.
        /// </summary>
        public static string TriviaGiftBonusTextField { get; } = "TriviaGiftBonusText";

        public static string TriviaGiftBonusText => TranslateString(TriviaGiftBonusTextField);
        public static string TriviaGiftBonusTitleField { get; } = "TriviaGiftBonusTitle";

        public static string TriviaGiftBonusTitle => TranslateString(TriviaGiftBonusTitleField);
        public static string TriviaSkipQuestionMessageField { get; } = "TriviaSkipQuestionMessage";

        public static string TriviaSkipQuestionMessage => TranslateString(TriviaSkipQuestionMessageField);
        public static string TriviaSpecialQuestionBonusTitleField { get; } = "TriviaSpecialQuestionBonusTitle";

        public static string TriviaSpecialQuestionBonusTitle => TranslateString(TriviaSpecialQuestionBonusTitleField);
        public static string TriviaSpecialQuestion_BunchOfPrizesField { get; } = "TriviaSpecialQuestion_BunchOfPrizes";

        public static string TriviaSpecialQuestion_BunchOfPrizes => TranslateString(TriviaSpecialQuestion_BunchOfPrizesField);
        public static string TriviaSpecialQuestion_GameManiaField { get; } = "TriviaSpecialQuestion_GameMania";

        public static string TriviaSpecialQuestion_GameMania => TranslateString(TriviaSpecialQuestion_GameManiaField);
        /// <summary>
        /// Reading this key property returns the literal "TriviaSpecialQuestion_LevelBoom"
        /// unchanged; it becomes display text only after being passed through TranslateString, as
        /// each translated property above does with its own key.
        /// </summary>
        public static string TriviaSpecialQuestion_LevelBoomField { get; } = "TriviaSpecialQuestion_LevelBoom";
    }
}
