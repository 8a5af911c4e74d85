namespace BRITEVEX.TextResources {
	using Evtero;
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.Semantics.Controller;

	using SM.MultiLanguage;

	/// <summary>
	/// Class AppResources.
	/// </summary>
	public static partial class AppResources {
		/// <summary>
		/// Gets the auctions_ sold.
		/// </summary>
		/// <value>The auctions_ sold.</value>
		public static string Auctions_Sold => TranslateString(Auctions_SoldField);

				/// <summary>
		/// The auctions__ start collecting
		/// </summary>
		public static string Auctions_StartCollectingField => "Auctions_StartCollecting";

		/// <summary>
		/// Gets the auctions__ start collecting.
		/// </summary>
		/// <value>The auctions__ start collecting.</value>
		public static string Auctions_StartCollecting => TranslateString(Auctions_StartCollectingField);

				/// <summary>
		/// The auctions__ status name trader
		/// </summary>
		public static string Auctions_StatusNameTraderField => "Auctions_StatusNameTrader";

		/// <summary>
		/// Gets the auctions__ status name trader.
		/// </summary>
		/// <value>The auctions__ status name trader.</value>
		public static string Auctions_StatusNameTrader => TranslateString(Auctions_StatusNameTraderField);

				/// <summary>
		/// The auctions_ title
		/// </summary>
		public static string Auctions_TitleField => "Auctions_Title";

		/// <summary>
		/// Gets the auctions_ title.
		/// </summary>
		/// <value>The auctions_ title.</value>
		public static string Auctions_Title => TranslateString(Auctions_TitleField);

				/// <summary>
		/// The auctions_ welcome
		/// </summary>
		public static string Auctions_WelcomeField => "Auctions_Welcome";

		/// <summary>
		/// Gets the auctions_ welcome.
		/// </summary>
		/// <value>The auctions_ welcome.</value>
		public static string Auctions_Welcome => TranslateString(Auctions_WelcomeField);

				/// <summary>
		/// The auctions__ welcome information
		/// </summary>
		public static string Auctions_WelcomeInfoField => "Auctions_WelcomeInfo";

		/// <summary>
		/// Gets the auctions__ welcome information.
		/// </summary>
		/// <value>The auctions__ welcome information.</value>
		public static string Auctions_WelcomeInfo => TranslateString(Auctions_WelcomeInfoField);

				/// <summary>
		/// The auctions__ you reached new status
		/// </summary>
		public static string Auctions_YouReachedNewStatusField => "Auctions_YouReachedNewStatus";

		/// <summary>
		/// Gets the auctions__ you reached new status.
		/// </summary>
		/// <value>The auctions__ you reached new status.</value>
		public static string Auctions_YouReachedNewStatus => TranslateString(Auctions_YouReachedNewStatusField);

				/// <summary>
		/// The auctions_ you win
		/// </summary>
		public static string Auctions_YouWinField => "Auctions_YouWin";

		/// <summary>
		/// Gets the auctions_ you win.
		/// </summary>
		/// <value>The auctions_ you win.</value>
		public static string Auctions_YouWin => TranslateString(Auctions_YouWinField);
		

		/// <summary>
		/// The avatars_ gallery_ error text
		/// </summary>
		public static string AvatarsGalleryErrorTextField => "AvatarsGalleryErrorText";
		
		/// <summary>
		/// Gets the avatars_ gallery_ error text.
		/// </summary>
		/// <value>The avatars_ gallery_ error text.</value>
		public static string AvatarsGalleryErrorText => TranslateString(AvatarsGalleryErrorTextField);
		
				/// <summary>
		/// The average bet_ error popup_ text
		/// </summary>
		public static string AverageBet_ErrorPopup_TextField => "AverageBet_ErrorPopup_Text";
		
		/// <summary>
		/// Gets the average bet_ error popup_ text.
		/// </summary>
		/// <value>The average bet_ error popup_ text.</value>
		public static string AverageBet_ErrorPopup_Text => TranslateString(AverageBet_ErrorPopup_TextField);
		
				/// <summary>
		/// The benefit tooltip get more with this purchase
		/// </summary>
		public static string BenefitTooltipGetMoreWithThisPurchaseField => "BenefitTooltipGetMoreWithThisPurchase";
		
		/// <summary>
		/// Gets the benefit tooltip get more with this purchase.
		/// </summary>
		/// <value>The benefit tooltip get more with this purchase.</value>
		public static string BenefitTooltipGetMoreWithThisPurchase => TranslateString(BenefitTooltipGetMoreWithThisPurchaseField);
		
				/// <summary>
		/// The bet
		/// </summary>
		public static string BetField => "Bet";
		
		/// <summary>
		/// Gets the bet.
		/// </summary>
		/// <value>The bet.</value>
		public static string Bet => TranslateString(BetField);
		
				/// <summary>
		/// The bet up to loker text pattern
		/// </summary>
		public static string BetUpToLokerTextPatternField => "BetUpToLokerTextPattern";
		
		/// <summary>
		/// Gets the bet up to loker text pattern.
		/// </summary>
		/// <value>The bet up to loker text pattern.</value>
		public static string BetUpToLokerTextPattern => TranslateString(BetUpToLokerTextPatternField);
		
				/// <summary>
		/// The blast game_ board_ default_ rewards_ text
		/// </summary>
		public static string BlastGame_Board_Default_Rewards_TextField => "BlastGame_Board_Default_Rewards_Text";
		
		/// <summary>
		/// Gets the blast game_ board_ default_ rewards_ text.
		/// </summary>
		/// <value>The blast game_ board_ default_ rewards_ text.</value>
		public static string BlastGame_Board_Default_Rewards_Text => TranslateString(BlastGame_Board_Default_Rewards_TextField);
		
				/// <summary>
		/// The blast game_ board_ preview tooltip_ text
		/// </summary>
		public static string BlastGame_Board_PreviewTooltip_TextField => "BlastGame_Board_PreviewTooltip_Text";
		
		/// <summary>
		/// Gets the blast game_ board_ preview tooltip_ text.
		/// </summary>
		/// <value>The blast game_ board_ preview tooltip_ text.</value>
		public static string BlastGame_Board_PreviewTooltip_Text => TranslateString(BlastGame_Board_PreviewTooltip_TextField);
		
				/// <summary>
		/// The blast game_ board_ title
		/// </summary>
		public static string BlastGame_Board_TitleField => "BlastGame_Board_Title";
		
		/// <summary>
		/// Gets the blast game_ board_ title.
		/// </summary>
		/// <value>The blast game_ board_ title.</value>
		public static string BlastGame_Board_Title => TranslateString(BlastGame_Board_TitleField);
		
				/// <summary>
		/// The blast game_ coins
		/// </summary>
		public static string BlastGame_CoinsField => "BlastGame_Coins";
		
		/// <summary>
		/// Gets the blast game_ coins.
		/// </summary>
		/// <value>The blast game_ coins.</value>
		public static string BlastGame_Coins => TranslateString(BlastGame_CoinsField);
		
				/// <summary>
		/// The blast game_ gems
		/// </summary>
		public static string BlastGame_GemsField => "BlastGame_Gems";
		
		/// <summary>
		/// Gets the blast game_ gems.
		/// </summary>
		/// <value>The blast game_ gems.</value>
		public static string BlastGame_Gems => TranslateString(BlastGame_GemsField);
		
				/// <summary>
		/// The blast game_ grand win_ popup_ description
		/// </summary>
		public static string BlastGame_GrandWin_Popup_DescriptionField => "BlastGame_GrandWin_Popup_Description";
		
		/// <summary>
		/// Gets the blast game_ grand win_ popup_ description.
		/// </summary>
		/// <value>The blast game_ grand win_ popup_ description.</value>
		public static string BlastGame_GrandWin_Popup_Description => TranslateString(BlastGame_GrandWin_Popup_DescriptionField);
		
				/// <summary>
		/// The blast game_ progress_ timer_ day
		/// </summary>
		public static string BlastGame_Progress_Timer_DayField => "BlastGame_Progress_Timer_Day";
		
		/// <summary>
		/// Gets the blast game_ progress_ timer_ day.
		/// </summary>
		/// <value>The blast game_ progress_ timer_ day.</value>
		public static string BlastGame_Progress_Timer_Day => TranslateString(BlastGame_Progress_Timer_DayField);
		
				/// <summary>
		/// The blast game_ progress_ timer_ days
		/// </summary>
		public static string BlastGame_Progress_Timer_DaysField => "BlastGame_Progress_Timer_Days";
		
		/// <summary>
		/// Gets the blast game_ progress_ timer_ days.
		/// </summary>
		/// <value>The blast game_ progress_ timer_ days.</value>
		public static string BlastGame_Progress_Timer_Days => TranslateString(BlastGame_Progress_Timer_DaysField);
		
				/// <summary>
		/// The blast game_ super win_ popup_ description
		/// </summary>
		public static string BlastGame_SuperWin_Popup_DescriptionField => "BlastGame_SuperWin_Popup_Description";
		
		/// <summary>
		/// Gets the blast game_ super win_ popup_ description.
		/// </summary>
		/// <value>The blast game_ super win_ popup_ description.</value>
		public static string BlastGame_SuperWin_Popup_Description => TranslateString(BlastGame_SuperWin_Popup_DescriptionField);
		
				/// <summary>
		/// The blast_ game_ extra_ picks_ compensation
		/// </summary>
		public static string Blast_Game_Extra_Picks_CompensationField => "Blast_Game_Extra_Picks_Compensation";
		
		/// <summary>
		/// Gets the blast_ game_ extra_ picks_ compensation.
		/// </summary>
		/// <value>The blast_ game_ extra_ picks_ compensation.</value>
		public static string Blast_Game_Extra_Picks_Compensation => TranslateString(Blast_Game_Extra_Picks_CompensationField);
		
				/// <summary>
		/// The blast_ game_ recovery_ gift_ coins_ text
		/// </summary>
		public static string Blast_Game_Recovery_Gift_Coins_TextField => "Blast_Game_Recovery_Gift_Coins_Text";
		
		/// <summary>
		/// Gets the blast_ game_ recovery_ gift_ coins_ text.
		/// </summary>
		/// <value>The blast_ game_ recovery_ gift_ coins_ text.</value>
		public static string Blast_Game_Recovery_Gift_Coins_Text => TranslateString(Blast_Game_Recovery_Gift_Coins_TextField);
		
				/// <summary>
		/// The blast_ game_ recovery_ gift_ jackpot
		/// </summary>
		public static string Blast_Game_Recovery_Gift_JackpotField => "Blast_Game_Recovery_Gift_Jackpot";
		
		/// <summary>
		/// Gets the blast_ game_ recovery_ gift_ jackpot.
		/// </summary>
		/// <value>The blast_ game_ recovery_ gift_ jackpot.</value>
		public static string Blast_Game_Recovery_Gift_Jackpot => TranslateString(Blast_Game_Recovery_Gift_JackpotField);
		
				/// <summary>
		/// The blast_ game_ recovery_ gift_ name
		/// </summary>
		public static string Blast_Game_Recovery_Gift_NameField => "Blast_Game_Recovery_Gift_Name";
		
		/// <summary>
		/// Gets the blast_ game_ recovery_ gift_ name.
		/// </summary>
		/// <value>The blast_ game_ recovery_ gift_ name.</value>
		public static string Blast_Game_Recovery_Gift_Name => TranslateString(Blast_Game_Recovery_Gift_NameField);
		
				/// <summary>
		/// The blast_ game_ recovery_ gift_ sloto_ cards_ text
		/// </summary>
		public static string Blast_Game_Recovery_Gift_Sloto_Cards_TextField => "Blast_Game_Recovery_Gift_Sloto_Cards_Text";
		
		/// <summary>
		/// Gets the blast_ game_ recovery_ gift_ sloto_ cards_ text.
		/// </summary>
		/// <value>The blast_ game_ recovery_ gift_ sloto_ cards_ text.</value>
		public static string Blast_Game_Recovery_Gift_Sloto_Cards_Text => TranslateString(Blast_Game_Recovery_Gift_Sloto_Cards_TextField);
		
				/// <summary>
		/// The blocked request notification
		/// </summary>
		public static string BlockedRequestNotificationField => "BlockedRequestNotification";
		
		/// <summary>
		/// Gets the blocked request notification.
		/// </summary>
		/// <value>The blocked request notification.</value>
		public static string BlockedRequestNotification => TranslateString(BlockedRequestNotificationField);
		
				/// <summary>
		/// The bonus game sharing
		/// </summary>
		public static string BonusGameSharingField => "BonusGameSharing";
		
		/// <summary>
		/// Gets the bonus game sharing.
		/// </summary>
		/// <value>The bonus game sharing.</value>
		public static string BonusGameSharing => TranslateString(BonusGameSharingField);
		
				/// <summary>
		/// The bonus game sharing title
		/// </summary>
		public static string BonusGameSharingTitleField => "BonusGameSharingTitle";
		
		/// <summary>
		/// Gets the bonus game sharing title.
		/// </summary>
		/// <value>The bonus game sharing title.</value>
		public static string BonusGameSharingTitle => TranslateString(BonusGameSharingTitleField);
		
				/// <summary>
		/// The bonus saved
		/// </summary>
		public static string BonusSavedField => "BonusSaved";
		
		/// <summary>
		/// Gets the bonus saved.
		/// </summary>
		/// <value>The bonus saved.</value>
		public static string BonusSaved => TranslateString(BonusSavedField);
		
		/// <summary>
		/// The bonus unexpectedly
		/// </summary>
		public static string BonusUnexpectedlyField => "BonusUnexpectedly";
		
		/// <summary>
		/// Gets the bonus unexpectedly.
		/// </summary>
		/// <value>The bonus unexpectedly.</value>
		public static string BonusUnexpectedly => TranslateString(BonusUnexpectedlyField);
		
				/// <summary>
		/// The bonus_ error occurred
		/// </summary>
		public static string Bonus_ErrorOccurredField => "Bonus_ErrorOccurred";
		
		/// <summary>
		/// Gets the bonus_ error occurred.
		/// </summary>
		/// <value>The bonus_ error occurred.</value>
		public static string Bonus_ErrorOccurred => TranslateString(Bonus_ErrorOccurredField);
		
				/// <summary>
		/// The bonus_ no picks remaining text
		/// </summary>
		public static string Bonus_NoPicksRemainingTextField => "Bonus_NoPicksRemainingText";
		
		/// <summary>
		/// Gets the bonus_ no picks remaining text.
		/// </summary>
		/// <value>The bonus_ no picks remaining text.</value>
		public static string Bonus_NoPicksRemainingText => TranslateString(Bonus_NoPicksRemainingTextField);
		
				/// <summary>
		/// The bonus_ pick remaining text
		/// </summary>
		public static string Bonus_PickRemainingTextField => "Bonus_PickRemainingText";
		
		/// <summary>
		/// Gets the bonus_ pick remaining text.
		/// </summary>
		/// <value>The bonus_ pick remaining text.</value>
		public static string Bonus_PickRemainingText => TranslateString(Bonus_PickRemainingTextField);
		
				/// <summary>
		/// The bonus_ picks remaining text
		/// </summary>
		public static string Bonus_PicksRemainingTextField => "Bonus_PicksRemainingText";
		
		/// <summary>
		/// Gets the bonus_ picks remaining text.
		/// </summary>
		/// <value>The bonus_ picks remaining text.</value>
		public static string Bonus_PicksRemainingText => TranslateString(Bonus_PicksRemainingTextField);
		
				/// <summary>
		/// The booster scene_ black wedge_ mega bonanza description
		/// </summary>
		public static string BoosterScene_BlackWedge_MegaBonanzaDescriptionField => "BoosterScene_BlackWedge_MegaBonanzaDescription";
		
		/// <summary>
		/// Gets the booster scene_ black wedge_ mega bonanza description.
		/// </summary>
		/// <value>The booster scene_ black wedge_ mega bonanza description.</value>
		public static string BoosterScene_BlackWedge_MegaBonanzaDescription => TranslateString(BoosterScene_BlackWedge_MegaBonanzaDescriptionField);
		
				/// <summary>
		/// The booster scene_ yours for days
		/// </summary>
		public static string BoosterScene_YoursForDaysField => "BoosterScene_YoursForDays";
		
		/// <summary>
		/// Gets the booster scene_ yours for days.
		/// </summary>
		/// <value>The booster scene_ yours for days.</value>
		public static string BoosterScene_YoursForDays => TranslateString(BoosterScene_YoursForDaysField);
		
				/// <summary>
		/// The booster scene_info_ level boom description
		/// </summary>
		public static string BoosterScene_info_LevelBoomDescriptionField => "BoosterScene_info_LevelBoomDescription";
		
		/// <summary>
		/// Gets the booster scene_info_ level boom description.
		/// </summary>
		/// <value>The booster scene_info_ level boom description.</value>
		public static string BoosterScene_info_LevelBoomDescription => TranslateString(BoosterScene_info_LevelBoomDescriptionField);
		
				/// <summary>
		/// The booster scene_info_ level boom description_ short
		/// </summary>
		public static string BoosterScene_info_LevelBoomDescription_ShortField => "BoosterScene_info_LevelBoomDescription_Short";
		
		/// <summary>
		/// Gets the booster scene_info_ level boom description_ short.
		/// </summary>
		/// <value>The booster scene_info_ level boom description_ short.</value>
		public static string BoosterScene_info_LevelBoomDescription_Short => TranslateString(BoosterScene_info_LevelBoomDescription_ShortField);
		
				/// <summary>
		/// The booster scene_info_ mega bonanza description
		/// </summary>
		public static string BoosterScene_info_MegaBonanzaDescriptionField => "BoosterScene_info_MegaBonanzaDescription";
		
		/// <summary>
		/// Gets the booster scene_info_ mega bonanza description.
		/// </summary>
		/// <value>The booster scene_info_ mega bonanza description.</value>
		public static string BoosterScene_info_MegaBonanzaDescription => TranslateString(BoosterScene_info_MegaBonanzaDescriptionField);
		
				/// <summary>
		/// The booster scene_info_ mega bonanza description_ short
		/// </summary>
		public static string BoosterScene_info_MegaBonanzaDescription_ShortField => "BoosterScene_info_MegaBonanzaDescription_Short";
		
		/// <summary>
		/// Gets the booster scene_info_ mega bonanza description_ short.
		/// </summary>
		/// <value>The booster scene_info_ mega bonanza description_ short.</value>
		public static string BoosterScene_info_MegaBonanzaDescription_Short => TranslateString(BoosterScene_info_MegaBonanzaDescription_ShortField);
		
				/// <summary>
		/// The booster scene_info_ star dice description
		/// </summary>
		public static string BoosterScene_info_StarDiceDescriptionField => "BoosterScene_info_StarDiceDescription";
		
		/// <summary>
		/// Gets the booster scene_info_ star dice description.
		/// </summary>
		/// <value>The booster scene_info_ star dice description.</value>
		public static string BoosterScene_info_StarDiceDescription => TranslateString(BoosterScene_info_StarDiceDescriptionField);
		
				/// <summary>
		/// The booster scene_timer_ days
		/// </summary>
		public static string BoosterScene_timer_DaysField => "BoosterScene_timer_Days";
		
		/// <summary>
		/// Gets the booster scene_timer_ days.
		/// </summary>
		/// <value>The booster scene_timer_ days.</value>
		public static string BoosterScene_timer_Days => TranslateString(BoosterScene_timer_DaysField);
		
				/// <summary>
		/// The booster scene_timer_ days_upper
		/// </summary>
		public static string BoosterScene_timer_Days_upperField => "BoosterScene_timer_Days_upper";
		
		/// <summary>
		/// Gets the booster scene_timer_ days_upper.
		/// </summary>
		/// <value>The booster scene_timer_ days_upper.</value>
		public static string BoosterScene_timer_Days_upper => TranslateString(BoosterScene_timer_Days_upperField);
		
				/// <summary>
		/// The booster timer on card
		/// </summary>
		public static string BoosterTimerOnCardField => "BoosterTimerOnCard";
		
		/// <summary>
		/// Gets the booster timer on card.
		/// </summary>
		/// <value>The booster timer on card.</value>
		public static string BoosterTimerOnCard => TranslateString(BoosterTimerOnCardField);
		
				/// <summary>
		/// The booster timer on card days plural type
		/// </summary>
		public static string BoosterTimerOnCardDaysPluralTypeField => "BoosterTimerOnCardDaysPluralType";
		
		/// <summary>
		/// Gets the booster timer on card days plural type.
		/// </summary>
		/// <value>The booster timer on card days plural type.</value>
		public static string BoosterTimerOnCardDaysPluralType => TranslateString(BoosterTimerOnCardDaysPluralTypeField);
		
				/// <summary>
		/// The booster timer on card days singular type
		/// </summary>
		public static string BoosterTimerOnCardDaysSingularTypeField => "BoosterTimerOnCardDaysSingularType";
		
		/// <summary>
		/// Gets the booster timer on card days singular type.
		/// </summary>
		/// <value>The booster timer on card days singular type.</value>
		public static string BoosterTimerOnCardDaysSingularType => TranslateString(BoosterTimerOnCardDaysSingularTypeField);
		
				/// <summary>
		/// The booster timer on card digital type
		/// </summary>
		public static string BoosterTimerOnCardDigitalTypeField => "BoosterTimerOnCardDigitalType";
		
		/// <summary>
		/// Gets the booster timer on card digital type.
		/// </summary>
		/// <value>The booster timer on card digital type.</value>
		public static string BoosterTimerOnCardDigitalType => TranslateString(BoosterTimerOnCardDigitalTypeField);
		
		/// <summary>
		/// The booster_ bonanza full name
		/// </summary>
		public static string Booster_BonanzaFullNameField => "Booster_BonanzaFullName";
		
		/// <summary>
		/// Gets the booster_ bonanza full name.
		/// </summary>
		/// <value>The booster_ bonanza full name.</value>
		public static string Booster_BonanzaFullName => TranslateString(Booster_BonanzaFullNameField);
		
		/// <summary>
		/// The booster_ level boom full name
		/// </summary>
		public static string Booster_LevelBoomFullNameField => "Booster_LevelBoomFullName";
		
		/// <summary>
		/// Gets the booster_ level boom full name.
		/// </summary>
		/// <value>The booster_ level boom full name.</value>
		public static string Booster_LevelBoomFullName => TranslateString(Booster_LevelBoomFullNameField);
		
		/// <summary>
		/// The booster_ star dice full name
		/// </summary>
		public static string Booster_StarDiceFullNameField => "Booster_StarDiceFullName";
		
		/// <summary>
		/// Gets the booster_ star dice full name.
		/// </summary>
		/// <value>The booster_ star dice full name.</value>
		public static string Booster_StarDiceFullName => TranslateString(Booster_StarDiceFullNameField);
		
		/// <summary>
		/// The booster_ star dice short name
		/// </summary>
		public static string Booster_StarDiceShortNameField => "Booster_StarDiceShortName";
		
		/// <summary>
		/// Gets the booster_ star dice short name.
		/// </summary>
		/// <value>The booster_ star dice short name.</value>
		public static string Booster_StarDiceShortName => TranslateString(Booster_StarDiceShortNameField);
		
				/// <summary>
		/// The boosters_ bonanza_ boost now
		/// </summary>
		public static string Boosters_Bonanza_BoostNowField => "Boosters_Bonanza_BoostNow";
		
		/// <summary>
		/// Gets the boosters_ bonanza_ boost now.
		/// </summary>
		/// <value>The boosters_ bonanza_ boost now.</value>
		public static string Boosters_Bonanza_BoostNow => TranslateString(Boosters_Bonanza_BoostNowField);
		
				/// <summary>
		/// The boosters_ bonanza_ your next black
		/// </summary>
		public static string Boosters_Bonanza_YourNextBlackField => "Boosters_Bonanza_YourNextBlack";
		
		/// <summary>
		/// Gets the boosters_ bonanza_ your next black.
		/// </summary>
		/// <value>The boosters_ bonanza_ your next black.</value>
		public static string Boosters_Bonanza_YourNextBlack => TranslateString(Boosters_Bonanza_YourNextBlackField);
		
				/// <summary>
		/// The boosters_ bonanza_ your next white
		/// </summary>
		public static string Boosters_Bonanza_YourNextWhiteField => "Boosters_Bonanza_YourNextWhite";
		
		/// <summary>
		/// Gets the boosters_ bonanza_ your next white.
		/// </summary>
		/// <value>The boosters_ bonanza_ your next white.</value>
		public static string Boosters_Bonanza_YourNextWhite => TranslateString(Boosters_Bonanza_YourNextWhiteField);
		
				/// <summary>
		/// The boosters_ dice bonus_ get x on the field
		/// </summary>
		public static string Boosters_DiceBonus_GetXOnTheField => "Boosters_DiceBonus_GetXOnThe";
		
		/// <summary>
		/// Gets the boosters_ dice bonus_ get x on the field.
		/// </summary>
		/// <value>The boosters_ dice bonus_ get x on the field.</value>
		public static string Boosters_DiceBonus_GetXOnThe => TranslateString(Boosters_DiceBonus_GetXOnTheField);
		
				/// <summary>
		/// The boosters_ level boom_ boost me
		/// </summary>
		public static string Boosters_LevelBoom_BoostMeField => "Boosters_LevelBoom_BoostMe";
		
		/// <summary>
		/// Gets the boosters_ level boom_ boost me.
		/// </summary>
		/// <value>The boosters_ level boom_ boost me.</value>
		public static string Boosters_LevelBoom_BoostMe => TranslateString(Boosters_LevelBoom_BoostMeField);
		
		/// <summary>
		/// The boosters_ price text
		/// </summary>
		public static string Boosters_PriceTxtField => "Boosters_PriceTxt";
		
		/// <summary>
		/// Gets the boosters_ price text.
		/// </summary>
		/// <value>The boosters_ price text.</value>
		public static string Boosters_PriceTxt => TranslateString(Boosters_PriceTxtField);
		
				/// <summary>
		/// The bottom_line_ are doubled
		/// </summary>
		public static string Bottom_line_AreDoubledField => "Bottom_line_AreDoubled";
		
		/// <summary>
		/// Gets the bottom_line_ are doubled.
		/// </summary>
		/// <value>The bottom_line_ are doubled.</value>
		public static string Bottom_line_AreDoubled => TranslateString(Bottom_line_AreDoubledField);
		
				/// <summary>
		/// The bottom_line_ coin gifts
		/// </summary>
		public static string Bottom_line_CoinGiftsField => "Bottom_line_CoinGifts";
		
		/// <summary>
		/// Gets the bottom_line_ coin gifts.
		/// </summary>
		/// <value>The bottom_line_ coin gifts.</value>
		public static string Bottom_line_CoinGifts => TranslateString(Bottom_line_CoinGiftsField);
		
				/// <summary>
		/// The bottom_line_ collect all
		/// </summary>
		public static string Bottom_line_CollectAllField => "Bottom_line_CollectAll";
		
		/// <summary>
		/// Gets the bottom_line_ collect all.
		/// </summary>
		/// <value>The bottom_line_ collect all.</value>
		public static string Bottom_line_CollectAll => TranslateString(Bottom_line_CollectAllField);
		
				/// <summary>
		/// The bottom_line_ collect loto bonus
		/// </summary>
		public static string Bottom_line_CollectLotoBonusField => "Bottom_line_CollectLotoBonus";
		
		/// <summary>
		/// Gets the bottom_line_ collect loto bonus.
		/// </summary>
		/// <value>The bottom_line_ collect loto bonus.</value>
		public static string Bottom_line_CollectLotoBonus => TranslateString(Bottom_line_CollectLotoBonusField);
		
				/// <summary>
		/// The bottom_line_ double your bets
		/// </summary>
		public static string Bottom_line_DoubleYourBetsField => "Bottom_line_DoubleYourBets";
		
		/// <summary>
		/// Gets the bottom_line_ double your bets.
		/// </summary>
		/// <value>The bottom_line_ double your bets.</value>
		public static string Bottom_line_DoubleYourBets => TranslateString(Bottom_line_DoubleYourBetsField);
		
				/// <summary>
		/// The bottom_line_ doubled coin gifts from friends
		/// </summary>
		public static string Bottom_line_DoubledCoinGiftsFromFriendsField => "Bottom_line_DoubledCoinGiftsFromFriends";
		
		/// <summary>
		/// Gets the bottom_line_ doubled coin gifts from friends.
		/// </summary>
		/// <value>The bottom_line_ doubled coin gifts from friends.</value>
		public static string Bottom_line_DoubledCoinGiftsFromFriends => TranslateString(Bottom_line_DoubledCoinGiftsFromFriendsField);
		
				/// <summary>
		/// The bottom_line_ doubled mystery gift
		/// </summary>
		public static string Bottom_line_DoubledMysteryGiftField => "Bottom_line_DoubledMysteryGift";
		
		/// <summary>
		/// Gets the bottom_line_ doubled mystery gift.
		/// </summary>
		/// <value>The bottom_line_ doubled mystery gift.</value>
		public static string Bottom_line_DoubledMysteryGift => TranslateString(Bottom_line_DoubledMysteryGiftField);
		
				/// <summary>
		/// The bottom_line_ loto bonus in
		/// </summary>
		public static string Bottom_line_LottoBonusInField => "Bottom_line_LottoBonusIn";
		
		/// <summary>
		/// Gets the bottom_line_ loto bonus in.
		/// </summary>
		/// <value>The bottom_line_ loto bonus in.</value>
		public static string Bottom_line_LottoBonusIn => TranslateString(Bottom_line_LottoBonusInField);
		
				/// <summary>
		/// The bottom_line_ loto bonus in_ days
		/// </summary>
		public static string Bottom_line_LottoBonusInDaysField => "Bottom_line_LottoBonusInDays";
		
		/// <summary>
		/// Gets the bottom_line_ loto bonus in_ days.
		/// </summary>
		/// <value>The bottom_line_ loto bonus in_ days.</value>
		public static string Bottom_line_LottoBonusInDays => TranslateString(Bottom_line_LottoBonusInDaysField);
		
				/// <summary>
		/// The bottom_line_ loto bonus in_ with timer
		/// </summary>
		public static string Bottom_line_LottoBonusIn_WithTimerField => "Bottom_line_LottoBonusIn_WithTimer";
		
		/// <summary>
		/// Gets the bottom_line_ loto bonus in_ with timer.
		/// </summary>
		/// <value>The bottom_line_ loto bonus in_ with timer.</value>
		public static string Bottom_line_LottoBonusIn_WithTimer => TranslateString(Bottom_line_LottoBonusIn_WithTimerField);
		
				/// <summary>
		/// The bottom_line_ on spins from friends
		/// </summary>
		public static string Bottom_line_OnSpinsFromFriendsField => "Bottom_line_OnSpinsFromFriends";
		
		/// <summary>
		/// Gets the bottom_line_ on spins from friends.
		/// </summary>
		/// <value>The bottom_line_ on spins from friends.</value>
		public static string Bottom_line_OnSpinsFromFriends => TranslateString(Bottom_line_OnSpinsFromFriendsField);
		
				/// <summary>
		/// The bottom_line_ open to all
		/// </summary>
		public static string Bottom_line_OpenToAllField => "Bottom_line_OpenToAll";
		
		/// <summary>
		/// Gets the bottom_line_ open to all.
		/// </summary>
		/// <value>The bottom_line_ open to all.</value>
		public static string Bottom_line_OpenToAll => TranslateString(Bottom_line_OpenToAllField);
		
				/// <summary>
		/// The brag about your win
		/// </summary>
		public static string BragAboutYourWinField => "BragAboutYourWin";
		
		/// <summary>
		/// Gets the brag about your win.
		/// </summary>
		/// <value>The brag about your win.</value>
		public static string BragAboutYourWin => TranslateString(BragAboutYourWinField);
		
				/// <summary>
		/// The break for
		/// </summary>
		public static string BreakForField => "BreakFor";
		
		/// <summary>
		/// Gets the break for.
		/// </summary>
		/// <value>The break for.</value>
		public static string BreakFor => TranslateString(BreakForField);
		
				/// <summary>
		/// The break for_ gems
		/// </summary>
		public static string BreakFor_GemsField => "BreakFor_Gems";
		
		/// <summary>
		/// Gets the break for_ gems.
		/// </summary>
		/// <value>The break for_ gems.</value>
		public static string BreakFor_Gems => TranslateString(BreakFor_GemsField);
		
				/// <summary>
		/// The button name_ n of a kind
		/// </summary>
		public static string BtnName_NOfAKindField => "BtnName_NOfAKind";
		
		/// <summary>
		/// Gets the button name_ n of a kind.
		/// </summary>
		/// <value>The button name_ n of a kind.</value>
		public static string BtnName_NOfAKind => TranslateString(BtnName_NOfAKindField);
		
				/// <summary>
		/// The button name_ play here
		/// </summary>
		public static string BtnName_PlayHereField => "BtnName_PlayHere";
		
		/// <summary>
		/// Gets the button name_ play here.
		/// </summary>
		/// <value>The button name_ play here.</value>
		public static string BtnName_PlayHere => TranslateString(BtnName_PlayHereField);
		
				/// <summary>
		/// The button name_ play now
		/// </summary>
		public static string BtnName_PlayNowField => "BtnName_PlayNow";
		
		/// <summary>
		/// Gets the button name_ play now.
		/// </summary>
		/// <value>The button name_ play now.</value>
		public static string BtnName_PlayNow => TranslateString(BtnName_PlayNowField);
		
				/// <summary>
		/// The button name_ reload game
		/// </summary>
		public static string BtnName_ReloadGameField => "BtnName_ReloadGame";
		
		/// <summary>
		/// Gets the button name_ reload game.
		/// </summary>
		/// <value>The button name_ reload game.</value>
		public static string BtnName_ReloadGame => TranslateString(BtnName_ReloadGameField);
		
				/// <summary>
		/// The button name_ show me
		/// </summary>
		public static string BtnName_ShowMeField => "BtnName_ShowMe";
		
		/// <summary>
		/// Gets the button name_ show me.
		/// </summary>
		/// <value>The button name_ show me.</value>
		public static string BtnName_ShowMe => TranslateString(BtnName_ShowMeField);
		
				/// <summary>
		/// The calendar_ error popup_ text
		/// </summary>
		public static string Calendar_ErrorPopup_TextField => "Calendar_ErrorPopup_Text";
		
		/// <summary>
		/// Gets the calendar_ error popup_ text.
		/// </summary>
		/// <value>The calendar_ error popup_ text.</value>
		public static string Calendar_ErrorPopup_Text => TranslateString(Calendar_ErrorPopup_TextField);
		
				/// <summary>
		/// The capital play
		/// </summary>
		public static string CapitalPlayField => "CapitalPlay";
		
		/// <summary>
		/// Gets the capital play.
		/// </summary>
		/// <value>The capital play.</value>
		public static string CapitalPlay => TranslateString(CapitalPlayField);
		
				/// <summary>
		/// The cards history trigger type ace machine
		/// </summary>
		public static string CardsHistoryTriggerTypeAceMachineField => "CardsHistoryTriggerTypeAceMachine";
		
		/// <summary>
		/// Gets the cards history trigger type ace machine.
		/// </summary>
		/// <value>The cards history trigger type ace machine.</value>
		public static string CardsHistoryTriggerTypeAceMachine => TranslateString(CardsHistoryTriggerTypeAceMachineField);
		
				/// <summary>
		/// The cards history trigger type compensation
		/// </summary>
		public static string CardsHistoryTriggerTypeCompensationField => "CardsHistoryTriggerTypeCompensation";
		
		/// <summary>
		/// Gets the cards history trigger type compensation.
		/// </summary>
		/// <value>The cards history trigger type compensation.</value>
		public static string CardsHistoryTriggerTypeCompensation => TranslateString(CardsHistoryTriggerTypeCompensationField);
		
				/// <summary>
		/// The cards history trigger type crafting
		/// </summary>
		public static string CardsHistoryTriggerTypeCraftingField => "CardsHistoryTriggerTypeCrafting";
		
		/// <summary>
		/// Gets the cards history trigger type crafting.
		/// </summary>
		/// <value>The cards history trigger type crafting.</value>
		public static string CardsHistoryTriggerTypeCrafting => TranslateString(CardsHistoryTriggerTypeCraftingField);
		
				/// <summary>
		/// The cards history trigger type daily dash prize
		/// </summary>
		public static string CardsHistoryTriggerTypeDailyDashPrizeField => "CardsHistoryTriggerTypeDailyDashPrize";
		
		/// <summary>
		/// Gets the cards history trigger type daily dash prize.
		/// </summary>
		/// <value>The cards history trigger type daily dash prize.</value>
		public static string CardsHistoryTriggerTypeDailyDashPrize => TranslateString(CardsHistoryTriggerTypeDailyDashPrizeField);
		
				/// <summary>
		/// The cards history trigger type dash bar prize
		/// </summary>
		public static string CardsHistoryTriggerTypeDashBarPrizeField => "CardsHistoryTriggerTypeDashBarPrize";
		
		/// <summary>
		/// Gets the cards history trigger type dash bar prize.
		/// </summary>
		/// <value>The cards history trigger type dash bar prize.</value>
		public static string CardsHistoryTriggerTypeDashBarPrize => TranslateString(CardsHistoryTriggerTypeDashBarPrizeField);
		
				/// <summary>
		/// The cards history trigger type finished tutorial
		/// </summary>
		public static string CardsHistoryTriggerTypeFinishedTutorialField => "CardsHistoryTriggerTypeFinishedTutorial";
		
		/// <summary>
		/// Gets the cards history trigger type finished tutorial.
		/// </summary>
		/// <value>The cards history trigger type finished tutorial.</value>
		public static string CardsHistoryTriggerTypeFinishedTutorial => TranslateString(CardsHistoryTriggerTypeFinishedTutorialField);
		
				/// <summary>
		/// The cards history trigger type gift
		/// </summary>
		public static string CardsHistoryTriggerTypeGiftField => "CardsHistoryTriggerTypeGift";
		
		/// <summary>
		/// Gets the cards history trigger type gift.
		/// </summary>
		/// <value>The cards history trigger type gift.</value>
		public static string CardsHistoryTriggerTypeGift => TranslateString(CardsHistoryTriggerTypeGiftField);
		
				/// <summary>
		/// The cards history trigger type hidden object
		/// </summary>
		public static string CardsHistoryTriggerTypeHiddenObjectField => "CardsHistoryTriggerTypeHiddenObject";
		
		/// <summary>
		/// Gets the cards history trigger type hidden object.
		/// </summary>
		/// <value>The cards history trigger type hidden object.</value>
		public static string CardsHistoryTriggerTypeHiddenObject => TranslateString(CardsHistoryTriggerTypeHiddenObjectField);
		
				/// <summary>
		/// The cards history trigger type level up
		/// </summary>
		public static string CardsHistoryTriggerTypeLevelUpField => "CardsHistoryTriggerTypeLevelUp";
		
		/// <summary>
		/// Gets the cards history trigger type level up.
		/// </summary>
		/// <value>The cards history trigger type level up.</value>
		public static string CardsHistoryTriggerTypeLevelUp => TranslateString(CardsHistoryTriggerTypeLevelUpField);
		
				/// <summary>
		/// The cards history trigger type loto bonus
		/// </summary>
		public static string CardsHistoryTriggerTypeLottoBonusField => "CardsHistoryTriggerTypeLottoBonus";
		
		/// <summary>
		/// Gets the cards history trigger type loto bonus.
		/// </summary>
		/// <value>The cards history trigger type loto bonus.</value>
		public static string CardsHistoryTriggerTypeLottoBonus => TranslateString(CardsHistoryTriggerTypeLottoBonusField);
		
				/// <summary>
		/// The cards history trigger type merge
		/// </summary>
		public static string CardsHistoryTriggerTypeMergeField => "CardsHistoryTriggerTypeMerge";
		
		/// <summary>
		/// Gets the cards history trigger type merge.
		/// </summary>
		/// <value>The cards history trigger type merge.</value>
		public static string CardsHistoryTriggerTypeMerge => TranslateString(CardsHistoryTriggerTypeMergeField);
		
				/// <summary>
		/// The cards history trigger type missions
		/// </summary>
		public static string CardsHistoryTriggerTypeMissionsField => "CardsHistoryTriggerTypeMissions";
		
		/// <summary>
		/// Gets the cards history trigger type missions.
		/// </summary>
		/// <value>The cards history trigger type missions.</value>
		public static string CardsHistoryTriggerTypeMissions => TranslateString(CardsHistoryTriggerTypeMissionsField);
		
				/// <summary>
		/// The cards history trigger type one of three minigame
		/// </summary>
		public static string CardsHistoryTriggerTypeOneOfThreeMinigameField => "CardsHistoryTriggerTypeOneOfThreeMinigame";
		
		/// <summary>
		/// Gets the cards history trigger type one of three minigame.
		/// </summary>
		/// <value>The cards history trigger type one of three minigame.</value>
		public static string CardsHistoryTriggerTypeOneOfThreeMinigame => TranslateString(CardsHistoryTriggerTypeOneOfThreeMinigameField);
		
				/// <summary>
		/// The cards history trigger type payment
		/// </summary>
		public static string CardsHistoryTriggerTypePaymentField => "CardsHistoryTriggerTypePayment";
		
		/// <summary>
		/// Gets the cards history trigger type payment.
		/// </summary>
		/// <value>The cards history trigger type payment.</value>
		public static string CardsHistoryTriggerTypePayment => TranslateString(CardsHistoryTriggerTypePaymentField);
		
				/// <summary>
		/// The cards history trigger type polls
		/// </summary>
		public static string CardsHistoryTriggerTypePollsField => "CardsHistoryTriggerTypePolls";
		
		/// <summary>
		/// Gets the cards history trigger type polls.
		/// </summary>
		/// <value>The cards history trigger type polls.</value>
		public static string CardsHistoryTriggerTypePolls => TranslateString(CardsHistoryTriggerTypePollsField);
		
				/// <summary>
		/// The cards history trigger type set completion
		/// </summary>
		public static string CardsHistoryTriggerTypeSetCompletionField => "CardsHistoryTriggerTypeSetCompletion";
		
		/// <summary>
		/// Gets the cards history trigger type set completion.
		/// </summary>
		/// <value>The cards history trigger type set completion.</value>
		public static string CardsHistoryTriggerTypeSetCompletion => TranslateString(CardsHistoryTriggerTypeSetCompletionField);
		
				/// <summary>
		/// The cards history trigger type sloto club
		/// </summary>
		public static string CardsHistoryTriggerTypeSlotoClubField => "CardsHistoryTriggerTypeSlotoClub";
		
		/// <summary>
		/// Gets the cards history trigger type sloto club.
		/// </summary>
		/// <value>The cards history trigger type sloto club.</value>
		public static string CardsHistoryTriggerTypeSlotoClub => TranslateString(CardsHistoryTriggerTypeSlotoClubField);
		
				/// <summary>
		/// The cards history trigger type snake
		/// </summary>
		public static string CardsHistoryTriggerTypeSnakeField => "CardsHistoryTriggerTypeSnake";
		
		/// <summary>
		/// Gets the cards history trigger type snake.
		/// </summary>
		/// <value>The cards history trigger type snake.</value>
		public static string CardsHistoryTriggerTypeSnake => TranslateString(CardsHistoryTriggerTypeSnakeField);
		
				/// <summary>
		/// The cards history trigger type spin
		/// </summary>
		public static string CardsHistoryTriggerTypeSpinField => "CardsHistoryTriggerTypeSpin";
		
		/// <summary>
		/// Gets the cards history trigger type spin.
		/// </summary>
		/// <value>The cards history trigger type spin.</value>
		public static string CardsHistoryTriggerTypeSpin => TranslateString(CardsHistoryTriggerTypeSpinField);
		
				/// <summary>
		/// The cards history trigger type spin machine ace
		/// </summary>
		public static string CardsHistoryTriggerTypeSpinMachineAceField => "CardsHistoryTriggerTypeSpinMachineAce";
		
		/// <summary>
		/// Gets the cards history trigger type spin machine ace.
		/// </summary>
		/// <value>The cards history trigger type spin machine ace.</value>
		public static string CardsHistoryTriggerTypeSpinMachineAce => TranslateString(CardsHistoryTriggerTypeSpinMachineAceField);
		
				/// <summary>
		/// The cards history trigger type tournamania
		/// </summary>
		public static string CardsHistoryTriggerTypeTournamaniaField => "CardsHistoryTriggerTypeTournamania";
		
		/// <summary>
		/// Gets the cards history trigger type tournamania.
		/// </summary>
		/// <value>The cards history trigger type tournamania.</value>
		public static string CardsHistoryTriggerTypeTournamania => TranslateString(CardsHistoryTriggerTypeTournamaniaField);
		
				/// <summary>
		/// The cards history trigger type trivia
		/// </summary>
		public static string CardsHistoryTriggerTypeTriviaField => "CardsHistoryTriggerTypeTrivia";
		
		/// <summary>
		/// Gets the cards history trigger type trivia.
		/// </summary>
		/// <value>The cards history trigger type trivia.</value>
		public static string CardsHistoryTriggerTypeTrivia => TranslateString(CardsHistoryTriggerTypeTriviaField);
		
				/// <summary>
		/// The cards history trigger type wild card
		/// </summary>
		public static string CardsHistoryTriggerTypeWildCardField => "CardsHistoryTriggerTypeWildCard";
		
		/// <summary>
		/// Gets the cards history trigger type wild card.
		/// </summary>
		/// <value>The cards history trigger type wild card.</value>
		public static string CardsHistoryTriggerTypeWildCard => TranslateString(CardsHistoryTriggerTypeWildCardField);
		
				/// <summary>
		/// The cashback_ bonus_ GCP_ text
		/// </summary>
		public static string Cashback_Bonus_GCP_TextField => "Cashback_Bonus_GCP_Text";
		
		/// <summary>
		/// Gets the cashback_ bonus_ GCP_ text.
		/// </summary>
		/// <value>The cashback_ bonus_ GCP_ text.</value>
		public static string Cashback_Bonus_GCP_Text => TranslateString(Cashback_Bonus_GCP_TextField);
		
				/// <summary>
		/// The cashback_ bonus_ GCP_ title
		/// </summary>
		public static string Cashback_Bonus_GCP_TitleField => "Cashback_Bonus_GCP_Title";
		
		/// <summary>
		/// Gets the cashback_ bonus_ GCP_ title.
		/// </summary>
		/// <value>The cashback_ bonus_ GCP_ title.</value>
		public static string Cashback_Bonus_GCP_Title => TranslateString(Cashback_Bonus_GCP_TitleField);
		
				/// <summary>
		/// The cashback_ golden bonus notify popup_ card count
		/// </summary>
		public static string Cashback_GoldenBonusNotifyPopup_CardCountField => "Cashback_GoldenBonusNotifyPopup_CardCount";
		
		/// <summary>
		/// Gets the cashback_ golden bonus notify popup_ card count.
		/// </summary>
		/// <value>The cashback_ golden bonus notify popup_ card count.</value>
		public static string Cashback_GoldenBonusNotifyPopup_CardCount => TranslateString(Cashback_GoldenBonusNotifyPopup_CardCountField);
		
				/// <summary>
		/// The cashback_ golden bonus_ reward
		/// </summary>
		public static string Cashback_GoldenBonus_RewardField => "Cashback_GoldenBonus_Reward";
		
		/// <summary>
		/// Gets the cashback_ golden bonus_ reward.
		/// </summary>
		/// <value>The cashback_ golden bonus_ reward.</value>
		public static string Cashback_GoldenBonus_Reward => TranslateString(Cashback_GoldenBonus_RewardField);
		
				/// <summary>
		/// The cashback_ golden bonus_ title
		/// </summary>
		public static string Cashback_GoldenBonus_TitleField => "Cashback_GoldenBonus_Title";
		
		/// <summary>
		/// Gets the cashback_ golden bonus_ title.
		/// </summary>
		/// <value>The cashback_ golden bonus_ title.</value>
		public static string Cashback_GoldenBonus_Title => TranslateString(Cashback_GoldenBonus_TitleField);
		
				/// <summary>
		/// The cashback_ initial bonus_ GCP_ text
		/// </summary>
		public static string Cashback_Initial_Bonus_GCP_TextField => "Cashback_Initial_Bonus_GCP_Text";
		
		/// <summary>
		/// Gets the cashback_ initial bonus_ GCP_ text.
		/// </summary>
		/// <value>The cashback_ initial bonus_ GCP_ text.</value>
		public static string Cashback_Initial_Bonus_GCP_Text => TranslateString(Cashback_Initial_Bonus_GCP_TextField);
		
				/// <summary>
		/// The cashback_ initial bonus_ GCP_ title
		/// </summary>
		public static string Cashback_Initial_Bonus_GCP_TitleField => "Cashback_Initial_Bonus_GCP_Title";
		
		/// <summary>
		/// Gets the cashback_ initial bonus_ GCP_ title.
		/// </summary>
		/// <value>The cashback_ initial bonus_ GCP_ title.</value>
		public static string Cashback_Initial_Bonus_GCP_Title => TranslateString(Cashback_Initial_Bonus_GCP_TitleField);
		
				/// <summary>
		/// The cashback_ promo bonus_ GCP_ title
		/// </summary>
		public static string Cashback_Promo_Bonus_GCP_TitleField => "Cashback_Promo_Bonus_GCP_Title";
		
		/// <summary>
		/// Gets the cashback_ promo bonus_ GCP_ title.
		/// </summary>
		/// <value>The cashback_ promo bonus_ GCP_ title.</value>
		public static string Cashback_Promo_Bonus_GCP_Title => TranslateString(Cashback_Promo_Bonus_GCP_TitleField);
		
				/// <summary>
		/// The cashback_ promo bonus_ GCP_ text
		/// </summary>
		public static string Cashback_Promo_Bonus_GCP_textField => "Cashback_Promo_Bonus_GCP_text";
		
		/// <summary>
		/// Gets the cashback_ promo bonus_ GCP_ text.
		/// </summary>
		/// <value>The cashback_ promo bonus_ GCP_ text.</value>
		public static string Cashback_Promo_Bonus_GCP_text => TranslateString(Cashback_Promo_Bonus_GCP_textField);
		
				/// <summary>
		/// The challenges bar_ expired
		/// </summary>
		public static string ChallengesBar_ExpiredField => "ChallengesBar_Expired";
		
		/// <summary>
		/// Gets the challenges bar_ expired.
		/// </summary>
		/// <value>The challenges bar_ expired.</value>
		public static string ChallengesBar_Expired => TranslateString(ChallengesBar_ExpiredField);
		
				/// <summary>
		/// The challenges bar_ get ready
		/// </summary>
		public static string ChallengesBar_GetReadyField => "ChallengesBar_GetReady";
		
		/// <summary>
		/// Gets the challenges bar_ get ready.
		/// </summary>
		/// <value>The challenges bar_ get ready.</value>
		public static string ChallengesBar_GetReady => TranslateString(ChallengesBar_GetReadyField);
		
				/// <summary>
		/// The challenges bar_ loading
		/// </summary>
		public static string ChallengesBar_LoadingField => "ChallengesBar_Loading";
		
		/// <summary>
		/// Gets the challenges bar_ loading.
		/// </summary>
		/// <value>The challenges bar_ loading.</value>
		public static string ChallengesBar_Loading => TranslateString(ChallengesBar_LoadingField);
		
				/// <summary>
		/// The challenges bar_ something wrong
		/// </summary>
		public static string ChallengesBar_SomethingWrongField => "ChallengesBar_SomethingWrong";
		
		/// <summary>
		/// Gets the challenges bar_ something wrong.
		/// </summary>
		/// <value>The challenges bar_ something wrong.</value>
		public static string ChallengesBar_SomethingWrong => TranslateString(ChallengesBar_SomethingWrongField);
		
				/// <summary>
		/// The challenges bar_ we are on it
		/// </summary>
		public static string ChallengesBar_WeAreOnItField => "ChallengesBar_WeAreOnIt";
		
		/// <summary>
		/// Gets the challenges bar_ we are on it.
		/// </summary>
		/// <value>The challenges bar_ we are on it.</value>
		public static string ChallengesBar_WeAreOnIt => TranslateString(ChallengesBar_WeAreOnItField);
		
				/// <summary>
		/// The challenges_ claim reward
		/// </summary>
		public static string Challenges_ClaimRewardField => "Challenges_ClaimReward";
		
		/// <summary>
		/// Gets the challenges_ claim reward.
		/// </summary>
		/// <value>The challenges_ claim reward.</value>
		public static string Challenges_ClaimReward => TranslateString(Challenges_ClaimRewardField);
		
	}
}
