/*
 * Exposes localized interface text as static properties that all share one lookup path. Entries
 * come in pairs: a property ending in Field returns its lookup key as a string literal, and the
 * property with the same name minus that suffix passes the key to TranslateString. TranslateString
 * checks that Translator is non-null and then returns Translator.GetString for the key. Every
 * translated property therefore needs Translator assigned before its first read, while the key
 * properties never touch it. Nothing is cached in this code, so each read does a fresh lookup
 * against whatever Translator holds at that moment.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    /// <summary>
    /// This is the one lookup used by every translated property. It returns
    /// Translator.GetString(key) with the key passed through exactly as received. There is no
    /// trimming, no case change and no null check on key, so a null, empty or unknown key is
    /// handled only by whatever GetString does with it.
    /// </summary>
    public static string TranslateString(string key)
    {
      // The guard runs on every call, not once, so assigning or replacing Translator takes effect
      // on the next read. Reading any translated property while Translator is null throws instead
      // of falling back to the key or to an empty string.
      if (Translator == null)
      {
        // InvalidOperationException signals a wrong call order, not a bad key. Code that reads
        // AppResources text before a translator is assigned, such as start-up code, fails here.
        // The key properties do not reach this point, so they avoid the exception.
        throw new System.InvalidOperationException("Set translator object first.");
      }

      // The result is not stored. A second read of the same property repeats the lookup, so
      // replacing Translator between two reads can give two different texts for one key.
      return Translator.GetString(key);
    }

    /// <summary>
    /// This key property returns the literal that its partner looks up, which is the property name
    /// with the Field suffix removed. It never reads Translator, so it works before one is
    /// assigned. A caller can hold the key and translate it later through
    /// TranslateString(AceButtonSpinSingleField).
    /// </summary>
    public static string AceButtonSpinSingleField { get { return "AceButtonSpinSingle"; } }

    /// <summary>
    /// Traced read: AceButtonSpinSingle calls AceButtonSpinSingleField, which gives
    /// "AceButtonSpinSingle". TranslateString then runs the null check and returns
    /// Translator.GetString("AceButtonSpinSingle"). Every suffix-free property below follows the
    /// same steps, and only the key literal changes.
    /// </summary>
    public static string AceButtonSpinSingle { get { return TranslateString(AceButtonSpinSingleField); } }

    /// <summary>
    /// The Short key is a separate entry from AceButtonSpinSingle. This code does not derive the
    /// short text from the long one, so each must exist wherever GetString looks.
    /// </summary>
    public static string AceButtonSpinSingleShortField { get { return "AceButtonSpinSingleShort"; } }

    public static string AceButtonSpinSingleShort { get { return TranslateString(AceButtonSpinSingleShortField); } }

    /// <summary>
    /// Singular and plural forms are separate keys, and nothing here chooses between them by a
    /// count. Picking AceButtonSpinSingle or AceButtonSpinsPlural for a given number is left to the
    /// caller.
    /// </summary>
    public static string AceButtonSpinsPluralField { get { return "AceButtonSpinsPlural"; } }

    public static string AceButtonSpinsPlural { get { return TranslateString(AceButtonSpinsPluralField); } }

    /// <summary>
    /// Renaming this property does not change the lookup, because the key lives in the string
    /// literal. Editing the literal does change which entry GetString is asked for.
    /// </summary>
    public static string AceButtonSpinsPluralShortField { get { return "AceButtonSpinsPluralShort"; } }

    public static string AceButtonSpinsPluralShort { get { return TranslateString(AceButtonSpinsPluralShortField); } }

    /// <summary>
    /// Like every key property in this class, this one returns a constant literal. Comparing keys
    /// by value is therefore stable across reads.
    /// </summary>
    public static string AceMachineRefreshGameField { get { return "AceMachineRefreshGame"; } }

    public static string AceMachineRefreshGame { get { return TranslateString(AceMachineRefreshGameField); } }

    public static string AceMachineSomethingHappenedField { get { return "AceMachineSomethingHappened"; } }

    public static string AceMachineSomethingHappened { get { return TranslateString(AceMachineSomethingHappenedField); } }

    /// <summary>
    /// Key spelling varies between entries, with an underscore here and none in
    /// AceButtonSpinSingle. The literal reaches GetString unnormalized, so the exact spelling
    /// written is what gets looked up.
    /// </summary>
    public static string AceMachine_SpinsLeftPluralField { get { return "AceMachine_SpinsLeftPlural"; } }

    public static string AceMachine_SpinsLeftPlural { get { return TranslateString(AceMachine_SpinsLeftPluralField); } }

    /// <summary>
    /// SpinsLeftSingular and SpinsLeftPlural form another pair of independent keys. The caller
    /// decides which one to read for a given remaining count.
    /// </summary>
    public static string AceMachine_SpinsLeftSingularField { get { return "AceMachine_SpinsLeftSingular"; } }

    public static string AceMachine_SpinsLeftSingular { get { return TranslateString(AceMachine_SpinsLeftSingularField); } }

    /// <summary>
    /// AceMachine_SpinsPlural and AceButtonSpinsPlural are different keys even though their name
    /// endings match. Editing one literal leaves the other lookup untouched.
    /// </summary>
    public static string AceMachine_SpinsPluralField { get { return "AceMachine_SpinsPlural"; } }

    public static string AceMachine_SpinsPlural { get { return TranslateString(AceMachine_SpinsPluralField); } }

    public static string AceMachine_SpinsSingularField { get { return "AceMachine_SpinsSingular"; } }

    public static string AceMachine_SpinsSingular { get { return TranslateString(AceMachine_SpinsSingularField); } }

    /// <summary>
    /// Line0 and Line1 are fetched as separate texts. Any joining of the two lines into one display
    /// string happens in the caller, since this code returns each line on its own.
    /// </summary>
    public static string AdditionalBenefit_CollectAll_Line0Field { get { return "AdditionalBenefit_CollectAll_Line0"; } }

    public static string AdditionalBenefit_CollectAll_Line0 { get { return TranslateString(AdditionalBenefit_CollectAll_Line0Field); } }

    public static string AdditionalBenefit_CollectAll_Line1Field { get { return "AdditionalBenefit_CollectAll_Line1"; } }

    public static string AdditionalBenefit_CollectAll_Line1 { get { return TranslateString(AdditionalBenefit_CollectAll_Line1Field); } }

    /// <summary>
    /// Each key property stands alone, so a Line1 entry can be declared without a Line0 partner.
    /// Neither lookup depends on the other.
    /// </summary>
    public static string AdditionalBenefit_DoorsTickets_Line1Field { get { return "AdditionalBenefit_DoorsTickets_Line1"; } }

    public static string AdditionalBenefit_DoorsTickets_Line1 { get { return TranslateString(AdditionalBenefit_DoorsTickets_Line1Field); } }

    /// <summary>
    /// Big and Middle variants are separate keys. This code never maps a size to a key, so the
    /// caller must pick the matching property.
    /// </summary>
    public static string AdditionalBenefit_Ingredients_Big_Line0Field { get { return "AdditionalBenefit_Ingredients_Big_Line0"; } }

    public static string AdditionalBenefit_Ingredients_Big_Line0 { get { return TranslateString(AdditionalBenefit_Ingredients_Big_Line0Field); } }

    public static string AdditionalBenefit_Ingredients_Big_Line1Field { get { return "AdditionalBenefit_Ingredients_Big_Line1"; } }

    public static string AdditionalBenefit_Ingredients_Big_Line1 { get { return TranslateString(AdditionalBenefit_Ingredients_Big_Line1Field); } }

    public static string AdditionalBenefit_Ingredients_Middle_Line0Field { get { return "AdditionalBenefit_Ingredients_Middle_Line0"; } }

    public static string AdditionalBenefit_Ingredients_Middle_Line0 { get { return TranslateString(AdditionalBenefit_Ingredients_Middle_Line0Field); } }

    public static string AdditionalBenefit_SlotoCards_Big_Line1Field { get { return "AdditionalBenefit_SlotoCards_Big_Line1"; } }

    public static string AdditionalBenefit_SlotoCards_Big_Line1 { get { return TranslateString(AdditionalBenefit_SlotoCards_Big_Line1Field); } }

    public static string AdditionalBenefit_SlotoCards_Middle_Line0Field { get { return "AdditionalBenefit_SlotoCards_Middle_Line0"; } }

    public static string AdditionalBenefit_SlotoCards_Middle_Line0 { get { return TranslateString(AdditionalBenefit_SlotoCards_Middle_Line0Field); } }

    public static string AdditionalBenefit_TwoHrPower_Middle_Line0Field { get { return "AdditionalBenefit_TwoHrPower_Middle_Line0"; } }

    public static string AdditionalBenefit_TwoHrPower_Middle_Line0 { get { return TranslateString(AdditionalBenefit_TwoHrPower_Middle_Line0Field); } }

    /// <summary>
    /// An error message key goes through the same path as any other text. If Translator is null,
    /// reading it throws the InvalidOperationException above, and the message text never reaches
    /// the caller.
    /// </summary>
    public static string AdventuresJackpot_Error_MessageField { get { return "AdventuresJackpot_Error_Message"; } }

    public static string AdventuresJackpot_Error_Message { get { return TranslateString(AdventuresJackpot_Error_MessageField); } }

    /// <summary>
    /// The translated text is returned as-is. Any values meant to appear inside it, such as a
    /// winner's name, must be substituted by the caller after the read.
    /// </summary>
    public static string AdventuresJackpot_JackpotPanel_WinnerField { get { return "AdventuresJackpot_JackpotPanel_Winner"; } }

    public static string AdventuresJackpot_JackpotPanel_Winner { get { return TranslateString(AdventuresJackpot_JackpotPanel_WinnerField); } }

    public static string AdventuresJackpot_PrizeWinPopup_CollectAndQuestField { get { return "AdventuresJackpot_PrizeWinPopup_CollectAndQuest"; } }

    public static string AdventuresJackpot_PrizeWinPopup_CollectAndQuest { get { return TranslateString(AdventuresJackpot_PrizeWinPopup_CollectAndQuestField); } }

    public static string AdventuresJackpot_PrizeWinPopup_DontStopField { get { return "AdventuresJackpot_PrizeWinPopup_DontStop"; } }

    public static string AdventuresJackpot_PrizeWinPopup_DontStop { get { return TranslateString(AdventuresJackpot_PrizeWinPopup_DontStopField); } }

    public static string AdventuresJackpot_PrizeWinPopup_KeepOnQuestingField { get { return "AdventuresJackpot_PrizeWinPopup_KeepOnQuesting"; } }

    public static string AdventuresJackpot_PrizeWinPopup_KeepOnQuesting { get { return TranslateString(AdventuresJackpot_PrizeWinPopup_KeepOnQuestingField); } }

    public static string AdventuresJackpot_PrizeWinPopup_LetsGoField { get { return "AdventuresJackpot_PrizeWinPopup_LetsGo"; } }

    public static string AdventuresJackpot_PrizeWinPopup_LetsGo { get { return TranslateString(AdventuresJackpot_PrizeWinPopup_LetsGoField); } }

    public static string AdventuresJackpot_PrizeWinPopup_YouJustWonField { get { return "AdventuresJackpot_PrizeWinPopup_YouJustWon"; } }

    public static string AdventuresJackpot_PrizeWinPopup_YouJustWon { get { return TranslateString(AdventuresJackpot_PrizeWinPopup_YouJustWonField); } }

    /// <summary>
    /// The Grand, Major and Minor headers are three independent keys. This code has no table from
    /// jackpot tier to key, so callers choose the property directly.
    /// </summary>
    public static string AdventuresJackpot_WinJackpotPopup_GrandJackpotHeaderField { get { return "AdventuresJackpot_WinJackpotPopup_GrandJackpotHeader"; } }

    public static string AdventuresJackpot_WinJackpotPopup_GrandJackpotHeader { get { return TranslateString(AdventuresJackpot_WinJackpotPopup_GrandJackpotHeaderField); } }

    public static string AdventuresJackpot_WinJackpotPopup_MajorJackpotHeaderField { get { return "AdventuresJackpot_WinJackpotPopup_MajorJackpotHeader"; } }

    public static string AdventuresJackpot_WinJackpotPopup_MajorJackpotHeader { get { return TranslateString(AdventuresJackpot_WinJackpotPopup_MajorJackpotHeaderField); } }

    public static string AdventuresJackpot_WinJackpotPopup_MinorJackpotHeaderField { get { return "AdventuresJackpot_WinJackpotPopup_MinorJackpotHeader"; } }

    public static string AdventuresJackpot_WinJackpotPopup_MinorJackpotHeader { get { return TranslateString(AdventuresJackpot_WinJackpotPopup_MinorJackpotHeaderField); } }

    /// <summary>
    /// The property name suggests sharing, but the property only does a lookup. It performs no
    /// sharing or formatting of its own.
    /// </summary>
    public static string AdventuresJackpot_WinJackpotPopup_SharingTextField { get { return "AdventuresJackpot_WinJackpotPopup_SharingText"; } }

    public static string AdventuresJackpot_WinJackpotPopup_SharingText { get { return TranslateString(AdventuresJackpot_WinJackpotPopup_SharingTextField); } }

    /// <summary>
    /// These key literals keep the upper-case spelling found in the property names. They are passed
    /// to GetString unchanged, so their case is part of the key sent.
    /// </summary>
    public static string Adventures_Booster_LEVEL_BOOMField { get { return "Adventures_Booster_LEVEL_BOOM"; } }

    public static string Adventures_Booster_LEVEL_BOOM { get { return TranslateString(Adventures_Booster_LEVEL_BOOMField); } }

    public static string Adventures_Booster_MEGA_BONANZAField { get { return "Adventures_Booster_MEGA_BONANZA"; } }

    public static string Adventures_Booster_MEGA_BONANZA { get { return TranslateString(Adventures_Booster_MEGA_BONANZAField); } }

    public static string Adventures_Booster_STAR_DICEField { get { return "Adventures_Booster_STAR_DICE"; } }

    public static string Adventures_Booster_STAR_DICE { get { return TranslateString(Adventures_Booster_STAR_DICEField); } }

    /// <summary>
    /// The key and text properties are both computed on each access, not stored fields. Reading the
    /// key property twice returns the same literal both times.
    /// </summary>
    public static string Adventures_Difficulty_SelectionPrizeField { get { return "Adventures_Difficulty_SelectionPrize"; } }

    public static string Adventures_Difficulty_SelectionPrize { get { return TranslateString(Adventures_Difficulty_SelectionPrizeField); } }

    /// <summary>
    /// Day and Days keys repeat for the lobby icon, the lobby and the map. Each is its own lookup,
    /// so changing one key's literal does not affect the others even when their texts match.
    /// </summary>
    public static string Adventures_Lobby_Icon_Timer_DayField { get { return "Adventures_Lobby_Icon_Timer_Day"; } }

    public static string Adventures_Lobby_Icon_Timer_Day { get { return TranslateString(Adventures_Lobby_Icon_Timer_DayField); } }

    public static string Adventures_Lobby_Icon_Timer_DaysField { get { return "Adventures_Lobby_Icon_Timer_Days"; } }

    public static string Adventures_Lobby_Icon_Timer_Days { get { return TranslateString(Adventures_Lobby_Icon_Timer_DaysField); } }

    /// <summary>
    /// Choosing between Day and Days for a timer value is the caller's job. For 1 it would read
    /// Adventures_Lobby_Timer_Day, and for 3 Adventures_Lobby_Timer_Days, because this code takes
    /// no count.
    /// </summary>
    public static string Adventures_Lobby_Timer_DayField { get { return "Adventures_Lobby_Timer_Day"; } }

    public static string Adventures_Lobby_Timer_Day { get { return TranslateString(Adventures_Lobby_Timer_DayField); } }

    public static string Adventures_Lobby_Timer_DaysField { get { return "Adventures_Lobby_Timer_Days"; } }

    public static string Adventures_Lobby_Timer_Days { get { return TranslateString(Adventures_Lobby_Timer_DaysField); } }

    public static string Adventures_Machine_Enter_TextField { get { return "Adventures_Machine_Enter_Text"; } }

    public static string Adventures_Machine_Enter_Text { get { return TranslateString(Adventures_Machine_Enter_TextField); } }

    /// <summary>
    /// This property returns only the translated label. No coin amount is inserted here, and any
    /// number shown beside it is combined by the caller.
    /// </summary>
    public static string Adventures_Map_CoinsField { get { return "Adventures_Map_Coins"; } }

    public static string Adventures_Map_Coins { get { return TranslateString(Adventures_Map_CoinsField); } }

    public static string Adventures_Map_Timer_DayField { get { return "Adventures_Map_Timer_Day"; } }

    public static string Adventures_Map_Timer_Day { get { return TranslateString(Adventures_Map_Timer_DayField); } }

    public static string Adventures_Map_Timer_DaysField { get { return "Adventures_Map_Timer_Days"; } }

    public static string Adventures_Map_Timer_Days { get { return TranslateString(Adventures_Map_Timer_DaysField); } }

    public static string Adventures_Prize_TimeField { get { return "Adventures_Prize_Time"; } }

    public static string Adventures_Prize_Time { get { return TranslateString(Adventures_Prize_TimeField); } }

    /// <summary>
    /// All_Jackpots, One_Jackpot and Two_Jackpots are three fixed keys, not one key chosen by a
    /// number. Adding a further count needs a new key and text pair of its own.
    /// </summary>
    public static string Adventures_SelectionPopup_All_JackpotsField { get { return "Adventures_SelectionPopup_All_Jackpots"; } }

    public static string Adventures_SelectionPopup_All_Jackpots { get { return TranslateString(Adventures_SelectionPopup_All_JackpotsField); } }

    public static string Adventures_SelectionPopup_Confirmation_MessageField { get { return "Adventures_SelectionPopup_Confirmation_Message"; } }

    public static string Adventures_SelectionPopup_Confirmation_Message { get { return TranslateString(Adventures_SelectionPopup_Confirmation_MessageField); } }

    public static string Adventures_SelectionPopup_One_JackpotField { get { return "Adventures_SelectionPopup_One_Jackpot"; } }

    public static string Adventures_SelectionPopup_One_Jackpot { get { return TranslateString(Adventures_SelectionPopup_One_JackpotField); } }

    public static string Adventures_SelectionPopup_Two_JackpotsField { get { return "Adventures_SelectionPopup_Two_Jackpots"; } }

    public static string Adventures_SelectionPopup_Two_Jackpots { get { return TranslateString(Adventures_SelectionPopup_Two_JackpotsField); } }

    /// <summary>
    /// Singular and plural card tooltips come as pairs, AceCard with AceCards and GoldCard with
    /// GoldCards. Selecting between each pair by quantity is done outside this class.
    /// </summary>
    public static string Adventures_Tooltip_AceCardField { get { return "Adventures_Tooltip_AceCard"; } }

    public static string Adventures_Tooltip_AceCard { get { return TranslateString(Adventures_Tooltip_AceCardField); } }

    public static string Adventures_Tooltip_AceCardsField { get { return "Adventures_Tooltip_AceCards"; } }

    public static string Adventures_Tooltip_AceCards { get { return TranslateString(Adventures_Tooltip_AceCardsField); } }

    public static string Adventures_Tooltip_CoinsField { get { return "Adventures_Tooltip_Coins"; } }

    public static string Adventures_Tooltip_Coins { get { return TranslateString(Adventures_Tooltip_CoinsField); } }

    public static string Adventures_Tooltip_GoldCardField { get { return "Adventures_Tooltip_GoldCard"; } }

    public static string Adventures_Tooltip_GoldCard { get { return TranslateString(Adventures_Tooltip_GoldCardField); } }

    public static string Adventures_Tooltip_GoldCardsField { get { return "Adventures_Tooltip_GoldCards"; } }

    public static string Adventures_Tooltip_GoldCards { get { return TranslateString(Adventures_Tooltip_GoldCardsField); } }

    /// <summary>
    /// The returned string is not passed through string.Format here. If the text holds
    /// placeholders, the caller must fill them after reading Adventures_Tooltip_Min_X_of.
    /// </summary>
    public static string Adventures_Tooltip_Min_X_ofField { get { return "Adventures_Tooltip_Min_X_of"; } }

    public static string Adventures_Tooltip_Min_X_of { get { return TranslateString(Adventures_Tooltip_Min_X_ofField); } }

    public static string Adventures_Tooltip_Min_ofField { get { return "Adventures_Tooltip_Min_of"; } }

    public static string Adventures_Tooltip_Min_of { get { return TranslateString(Adventures_Tooltip_Min_ofField); } }

    /// <summary>
    /// ChipsAmount and ChipsValue are separate keys. The caller supplies whichever number each text
    /// is shown with.
    /// </summary>
    public static string Adventures_Tooltip_Sic_Bo_ChipsAmountField { get { return "Adventures_Tooltip_Sic_Bo_ChipsAmount"; } }

    public static string Adventures_Tooltip_Sic_Bo_ChipsAmount { get { return TranslateString(Adventures_Tooltip_Sic_Bo_ChipsAmountField); } }

    public static string Adventures_Tooltip_Sic_Bo_ChipsValueField { get { return "Adventures_Tooltip_Sic_Bo_ChipsValue"; } }

    public static string Adventures_Tooltip_Sic_Bo_ChipsValue { get { return TranslateString(Adventures_Tooltip_Sic_Bo_ChipsValueField); } }

    public static string Adventures_Tooltip_SlotoCardField { get { return "Adventures_Tooltip_SlotoCard"; } }

    public static string Adventures_Tooltip_SlotoCard { get { return TranslateString(Adventures_Tooltip_SlotoCardField); } }

    public static string Adventures_Tooltip_SlotoCardsField { get { return "Adventures_Tooltip_SlotoCards"; } }

    public static string Adventures_Tooltip_SlotoCards { get { return TranslateString(Adventures_Tooltip_SlotoCardsField); } }

    /// <summary>
    /// The shortest keys get no special handling. Adventures_Tooltip_of is looked up exactly like
    /// the longer keys.
    /// </summary>
    public static string Adventures_Tooltip_ofField { get { return "Adventures_Tooltip_of"; } }

    public static string Adventures_Tooltip_of { get { return TranslateString(Adventures_Tooltip_ofField); } }

    public static string AlbumExpirationDateField { get { return "AlbumExpirationDate"; } }

    public static string AlbumExpirationDate { get { return TranslateString(AlbumExpirationDateField); } }

    /// <summary>
    /// The Allow_Tracking keys work like every other pair: reading any text property throws if
    /// Translator is null. These keys get no separate lookup path.
    /// </summary>
    public static string Allow_Tracking_Confirm_BtnField { get { return "Allow_Tracking_Confirm_Btn"; } }

    public static string Allow_Tracking_Confirm_Btn { get { return TranslateString(Allow_Tracking_Confirm_BtnField); } }

    public static string Allow_Tracking_Decline_BtnField { get { return "Allow_Tracking_Decline_Btn"; } }

    public static string Allow_Tracking_Decline_Btn { get { return TranslateString(Allow_Tracking_Decline_BtnField); } }

    /// <summary>
    /// Message and Settings_Message are independent keys. Neither text is built from the other in
    /// this code.
    /// </summary>
    public static string Allow_Tracking_MessageField { get { return "Allow_Tracking_Message"; } }

    public static string Allow_Tracking_Message { get { return TranslateString(Allow_Tracking_MessageField); } }

    public static string Allow_Tracking_Settings_MessageField { get { return "Allow_Tracking_Settings_Message"; } }

    public static string Allow_Tracking_Settings_Message { get { return TranslateString(Allow_Tracking_Settings_MessageField); } }

    public static string Allow_Tracking_TitleField { get { return "Allow_Tracking_Title"; } }

    public static string Allow_Tracking_Title { get { return TranslateString(Allow_Tracking_TitleField); } }

    /// <summary>
    /// Percent-style keys return only text. Any percentage value has to be computed and placed into
    /// the string by the caller.
    /// </summary>
    public static string Auctions_AmountPercentMoreCoinsField { get { return "Auctions_AmountPercentMoreCoins"; } }

    public static string Auctions_AmountPercentMoreCoins { get { return TranslateString(Auctions_AmountPercentMoreCoinsField); } }

    public static string Auctions_AuctionItField { get { return "Auctions_AuctionIt"; } }

    public static string Auctions_AuctionIt { get { return TranslateString(Auctions_AuctionItField); } }

    public static string Auctions_BiggerAuctionHouseField { get { return "Auctions_BiggerAuctionHouse"; } }

    public static string Auctions_BiggerAuctionHouse { get { return TranslateString(Auctions_BiggerAuctionHouseField); } }

    public static string Auctions_ButtonImOnItField { get { return "Auctions_ButtonImOnIt"; } }

    public static string Auctions_ButtonImOnIt { get { return TranslateString(Auctions_ButtonImOnItField); } }

    public static string Auctions_CashOrSmashField { get { return "Auctions_CashOrSmash"; } }

    public static string Auctions_CashOrSmash { get { return TranslateString(Auctions_CashOrSmashField); } }

    /// <summary>
    /// The translated text carries no amount here. Callers that show a coin count must add it
    /// themselves after the lookup.
    /// </summary>
    public static string Auctions_CoinsAmountField { get { return "Auctions_CoinsAmount"; } }

    public static string Auctions_CoinsAmount { get { return TranslateString(Auctions_CoinsAmountField); } }

    public static string Auctions_Coins_Recovery_Reward_TextField { get { return "Auctions_Coins_Recovery_Reward_Text"; } }

    public static string Auctions_Coins_Recovery_Reward_Text { get { return TranslateString(Auctions_Coins_Recovery_Reward_TextField); } }

    public static string Auctions_CollectField { get { return "Auctions_Collect"; } }

    public static string Auctions_Collect { get { return TranslateString(Auctions_CollectField); } }

    public static string Auctions_CrazyDealField { get { return "Auctions_CrazyDeal"; } }

    public static string Auctions_CrazyDeal { get { return TranslateString(Auctions_CrazyDealField); } }

    /// <summary>
    /// The Multiline key is a separate entry from Auctions_CrazyDeal. Line breaks come from the
    /// stored text, not from anything this code adds.
    /// </summary>
    public static string Auctions_CrazyDealMultilineField { get { return "Auctions_CrazyDealMultiline"; } }

    public static string Auctions_CrazyDealMultiline { get { return TranslateString(Auctions_CrazyDealMultilineField); } }

    public static string Auctions_CurrentBidField { get { return "Auctions_CurrentBid"; } }

    public static string Auctions_CurrentBid { get { return TranslateString(Auctions_CurrentBidField); } }

    public static string Auctions_DealField { get { return "Auctions_Deal"; } }

    public static string Auctions_Deal { get { return TranslateString(Auctions_DealField); } }

    public static string Auctions_DealiciousField { get { return "Auctions_Dealicious"; } }

    public static string Auctions_Dealicious { get { return TranslateString(Auctions_DealiciousField); } }

    public static string Auctions_DidntGetPrizesField { get { return "Auctions_DidntGetPrizes"; } }

    public static string Auctions_DidntGetPrizes { get { return TranslateString(Auctions_DidntGetPrizesField); } }

    public static string Auctions_EliteStatusField { get { return "Auctions_EliteStatus"; } }

    public static string Auctions_EliteStatus { get { return TranslateString(Auctions_EliteStatusField); } }

    /// <summary>
    /// Auctions_EstValue and Auctions_EstimatedValue are distinct keys, so they can map to
    /// different texts. Removing either one would break callers of that property only.
    /// </summary>
    public static string Auctions_EstValueField { get { return "Auctions_EstValue"; } }

    public static string Auctions_EstValue { get { return TranslateString(Auctions_EstValueField); } }

    public static string Auctions_EstimatedValueField { get { return "Auctions_EstimatedValue"; } }

    public static string Auctions_EstimatedValue { get { return TranslateString(Auctions_EstimatedValueField); } }

    public static string Auctions_ExclusiveEditionField { get { return "Auctions_ExclusiveEdition"; } }

    public static string Auctions_ExclusiveEdition { get { return TranslateString(Auctions_ExclusiveEditionField); } }

    public static string Auctions_ExclusiveItemsDescriptionField { get { return "Auctions_ExclusiveItemsDescription"; } }

    public static string Auctions_ExclusiveItemsDescription { get { return TranslateString(Auctions_ExclusiveItemsDescriptionField); } }

    public static string Auctions_GoGetThemField { get { return "Auctions_GoGetThem"; } }

    public static string Auctions_GoGetThem { get { return TranslateString(Auctions_GoGetThemField); } }

    /// <summary>
    /// GoingOnce and GoingTwice are two fixed lookups. Any sequencing between them, such as showing
    /// one after the other, is driven by the caller.
    /// </summary>
    public static string Auctions_GoingOnceField { get { return "Auctions_GoingOnce"; } }

    public static string Auctions_GoingOnce { get { return TranslateString(Auctions_GoingOnceField); } }

    public static string Auctions_GoingTwiceField { get { return "Auctions_GoingTwice"; } }

    public static string Auctions_GoingTwice { get { return TranslateString(Auctions_GoingTwiceField); } }

    public static string Auctions_GreatDealField { get { return "Auctions_GreatDeal"; } }

    public static string Auctions_GreatDeal { get { return TranslateString(Auctions_GreatDealField); } }

    public static string Auctions_HouseClosedField { get { return "Auctions_HouseClosed"; } }

    public static string Auctions_HouseClosed { get { return TranslateString(Auctions_HouseClosedField); } }

    public static string Auctions_IWantItField { get { return "Auctions_IWantIt"; } }

    public static string Auctions_IWantIt { get { return TranslateString(Auctions_IWantItField); } }

    public static string Auctions_ImOnItField { get { return "Auctions_ImOnIt"; } }

    public static string Auctions_ImOnIt { get { return TranslateString(Auctions_ImOnItField); } }

    public static string Auctions_ItemCollectedField { get { return "Auctions_ItemCollected"; } }

    public static string Auctions_ItemCollected { get { return TranslateString(Auctions_ItemCollectedField); } }

    public static string Auctions_ItemsPromotionField { get { return "Auctions_ItemsPromotion"; } }

    public static string Auctions_ItemsPromotion { get { return TranslateString(Auctions_ItemsPromotionField); } }

    /// <summary>
    /// The status keys (Junior, Master, Pro, Skilled, Elite) appear in name order, not in any
    /// ranking. Their position in the class has no effect on lookups.
    /// </summary>
    public static string Auctions_JuniorStatusField { get { return "Auctions_JuniorStatus"; } }

    public static string Auctions_JuniorStatus { get { return TranslateString(Auctions_JuniorStatusField); } }

    public static string Auctions_MasterStatusField { get { return "Auctions_MasterStatus"; } }

    public static string Auctions_MasterStatus { get { return TranslateString(Auctions_MasterStatusField); } }

    public static string Auctions_MinorIssuesField { get { return "Auctions_MinorIssues"; } }

    public static string Auctions_MinorIssues { get { return TranslateString(Auctions_MinorIssuesField); } }

    public static string Auctions_MoreField { get { return "Auctions_More"; } }

    public static string Auctions_More { get { return TranslateString(Auctions_MoreField); } }

    public static string Auctions_MoreBiddersField { get { return "Auctions_MoreBidders"; } }

    public static string Auctions_MoreBidders { get { return TranslateString(Auctions_MoreBiddersField); } }

    public static string Auctions_NotThisTimeField { get { return "Auctions_NotThisTime"; } }

    public static string Auctions_NotThisTime { get { return TranslateString(Auctions_NotThisTimeField); } }

    /// <summary>
    /// A short key such as Auctions_Okay costs the same as any other lookup: one null check and one
    /// GetString call on every read.
    /// </summary>
    public static string Auctions_OkayField { get { return "Auctions_Okay"; } }

    public static string Auctions_Okay { get { return TranslateString(Auctions_OkayField); } }

    public static string Auctions_OopsField { get { return "Auctions_Oops"; } }

    public static string Auctions_Oops { get { return TranslateString(Auctions_OopsField); } }

    public static string Auctions_OutstandingField { get { return "Auctions_Outstanding"; } }

    public static string Auctions_Outstanding { get { return TranslateString(Auctions_OutstandingField); } }

    public static string Auctions_PartOfSetField { get { return "Auctions_PartOfSet"; } }

    public static string Auctions_PartOfSet { get { return TranslateString(Auctions_PartOfSetField); } }

    public static string Auctions_PartOfSetItemsDescriptionField { get { return "Auctions_PartOfSetItemsDescription"; } }

    public static string Auctions_PartOfSetItemsDescription { get { return TranslateString(Auctions_PartOfSetItemsDescriptionField); } }

    /// <summary>
    /// PlusAmountPercentMoreCoins and AmountPercentMoreCoins are separate keys. Any "plus" prefix
    /// in the text comes from the stored entry, not from string building here.
    /// </summary>
    public static string Auctions_PlusAmountPercentMoreCoinsField { get { return "Auctions_PlusAmountPercentMoreCoins"; } }

    public static string Auctions_PlusAmountPercentMoreCoins { get { return TranslateString(Auctions_PlusAmountPercentMoreCoinsField); } }

    public static string Auctions_PlusPercentAmountField { get { return "Auctions_PlusPercentAmount"; } }

    public static string Auctions_PlusPercentAmount { get { return TranslateString(Auctions_PlusPercentAmountField); } }

    public static string Auctions_ProStatusField { get { return "Auctions_ProStatus"; } }

    public static string Auctions_ProStatus { get { return TranslateString(Auctions_ProStatusField); } }

    public static string Auctions_PromoteItemsField { get { return "Auctions_PromoteItems"; } }

    public static string Auctions_PromoteItems { get { return TranslateString(Auctions_PromoteItemsField); } }

    public static string Auctions_PromoteTooltipInfoField { get { return "Auctions_PromoteTooltipInfo"; } }

    public static string Auctions_PromoteTooltipInfo { get { return TranslateString(Auctions_PromoteTooltipInfoField); } }

    public static string Auctions_PromoteYourItemsField { get { return "Auctions_PromoteYourItems"; } }

    public static string Auctions_PromoteYourItems { get { return TranslateString(Auctions_PromoteYourItemsField); } }

    public static string Auctions_PromotedField { get { return "Auctions_Promoted"; } }

    public static string Auctions_Promoted { get { return TranslateString(Auctions_PromotedField); } }

    /// <summary>
    /// The four rarity keys are declared alphabetically (Common, Epic, Legendary, Rare). No order
    /// or rank is encoded in them, and callers map a rarity to its property themselves.
    /// </summary>
    public static string Auctions_RarityCommonField { get { return "Auctions_RarityCommon"; } }

    public static string Auctions_RarityCommon { get { return TranslateString(Auctions_RarityCommonField); } }

    public static string Auctions_RarityEpicField { get { return "Auctions_RarityEpic"; } }

    public static string Auctions_RarityEpic { get { return TranslateString(Auctions_RarityEpicField); } }

    public static string Auctions_RarityLegendaryField { get { return "Auctions_RarityLegendary"; } }

    public static string Auctions_RarityLegendary { get { return TranslateString(Auctions_RarityLegendaryField); } }

    public static string Auctions_RarityRareField { get { return "Auctions_RarityRare"; } }

    public static string Auctions_RarityRare { get { return TranslateString(Auctions_RarityRareField); } }

    /// <summary>
    /// The text is returned verbatim. Any item identifier to be shown with it has to be joined in
    /// by the caller.
    /// </summary>
    public static string Auctions_Reward_SkuTextField { get { return "Auctions_Reward_SkuText"; } }

    public static string Auctions_Reward_SkuText { get { return TranslateString(Auctions_Reward_SkuTextField); } }

    public static string Auctions_ShowMoreField { get { return "Auctions_ShowMore"; } }

    public static string Auctions_ShowMore { get { return TranslateString(Auctions_ShowMoreField); } }

    /// <summary>
    /// This follows the same pairing rule as the rest of the class. The key property is constant,
    /// and the text property calls TranslateString and so needs Translator to be non-null.
    /// </summary>
    public static string Auctions_SkilledStatusField { get { return "Auctions_SkilledStatus"; } }

    public static string Auctions_SkilledStatus { get { return TranslateString(Auctions_SkilledStatusField); } }

    /// <summary>
    /// This key property does not read Translator. The literal "Auctions_Sold" can be taken and
    /// passed to TranslateString at any time, and only that later call depends on Translator being
    /// set.
    /// </summary>
    public static string Auctions_SoldField { get { return "Auctions_Sold"; } }
  }
}
