namespace BRITEVEX.TextResources {
    public static partial class AppResources {
        
        public static string Daily_Missions_Reward_SlotoCards {
            get {
                return TranslateString(Daily_Missions_Reward_SlotoCardsField);
            }
        }
        
        public static string Daily_Missions_Reward_StarDiceBoosterField {
              get {
                   return "Daily_Missions_Reward_StarDiceBooster";
              }
         }
        
        public static string Daily_Missions_Reward_StarDiceBooster {
            get {
                return TranslateString(Daily_Missions_Reward_StarDiceBoosterField);
            }
        }

        public static string Daily_Missions_X_SpinLeftField {
              get {
                   return "Daily_Missions_X_SpinLeft";
              }
         }
        
        public static string Daily_Missions_X_SpinLeft {
            get {
                return TranslateString(Daily_Missions_X_SpinLeftField);
            }
        }

        public static string Daily_Missions_X_SpinsLeftField {
              get {
                   return "Daily_Missions_X_SpinsLeft";
              }
         }
        
        public static string Daily_Missions_X_SpinsLeft {
            get {
                return TranslateString(Daily_Missions_X_SpinsLeftField);
            }
        }

        public static string Daily_Missions_X_leftField {
              get {
                   return "Daily_Missions_X_left";
              }
         }
        
        public static string Daily_Missions_X_left {
            get {
                return TranslateString(Daily_Missions_X_leftField);
            }
        }

        public static string DashPlusOffer_NO_Reward_ReachedField {
              get {
                   return "DashPlusOffer_NO_Reward_Reached";
              }
         }
        
        public static string DashPlusOffer_NO_Reward_Reached {
            get {
                return TranslateString(DashPlusOffer_NO_Reward_ReachedField);
            }
        }

        public static string DashPlusOffer_Reward_ReachedField {
              get {
                   return "DashPlusOffer_Reward_Reached";
              }
         }
        
        public static string DashPlusOffer_Reward_Reached {
            get {
                return TranslateString(DashPlusOffer_Reward_ReachedField);
            }
        }

        public static string DashPlusOffer_Reward_UnreachedField {
              get {
                   return "DashPlusOffer_Reward_Unreached";
              }
         }
        
        public static string DashPlusOffer_Reward_Unreached {
            get {
                return TranslateString(DashPlusOffer_Reward_UnreachedField);
            }
        }

        public static string Dash_Bar_Gift_NameField {
              get {
                   return "Dash_Bar_Gift_Name";
              }
         }
        
        public static string Dash_Bar_Gift_Name {
            get {
                return TranslateString(Dash_Bar_Gift_NameField);
            }
        }

        public static string Dash_Bar_Plus_title_after_purchaseField {
              get {
                   return "Dash_Bar_Plus_title_after_purchase";
              }
         }
        
        public static string Dash_Bar_Plus_title_after_purchase {
            get {
                return TranslateString(Dash_Bar_Plus_title_after_purchaseField);
            }
        }

        public static string Dashes_Bar_Ends_InField {
              get {
                   return "Dashes_Bar_Ends_In";
              }
         }
        
        public static string Dashes_Bar_Ends_In {
            get {
                return TranslateString(Dashes_Bar_Ends_InField);
            }
        }

        public static string Dashes_Bar_Milestone_CompletedField {
              get {
                   return "Dashes_Bar_Milestone_Completed";
              }
         }
        
        public static string Dashes_Bar_Milestone_Completed {
            get {
                return TranslateString(Dashes_Bar_Milestone_CompletedField);
            }
        }

        public static string Dashes_SpinLeftField {
              get {
                   return "Dashes_SpinLeft";
              }
         }
        
        public static string Dashes_SpinLeft {
            get {
                return TranslateString(Dashes_SpinLeftField);
            }
        }

        public static string Dashes_SpinsLeftField {
              get {
                   return "Dashes_SpinsLeft";
              }
         }
        
        public static string Dashes_SpinsLeft {
            get {
                return TranslateString(Dashes_SpinsLeftField);
            }
        }

        public static string DaySuffixNdField {
              get {
                   return "DaySuffixNd";
              }
         }
        
        public static string DaySuffixNd {
            get {
                return TranslateString(DaySuffixNdField);
            }
        }

        public static string DaySuffixRdField {
              get {
                   return "DaySuffixRd";
              }
         }
        
        public static string DaySuffixRd {
            get {
                return TranslateString(DaySuffixRdField);
            }
        }

        public static string DaySuffixStField {
              get {
                   return "DaySuffixSt";
              }
         }
        
        public static string DaySuffixSt {
            get {
                return TranslateString(DaySuffixStField);
            }
        }

        public static string DaySuffixThField {
              get {
                   return "DaySuffixTh";
              }
         }
        
        public static string DaySuffixTh {
            get {
                return TranslateString(DaySuffixThField);
            }
        }

        public static string DayYesterdayField {
              get {
                   return "DayYesterday";
              }
         }
        
        public static string DayYesterday {
            get {
                return TranslateString(DayYesterdayField);
            }
        }

        public static string DaysSpaceHoursTemplate_ShortenedField {
              get {
                   return "DaysSpaceHoursTemplate_Shortened";
              }
         }
        
        public static string DaysSpaceHoursTemplate_Shortened {
            get {
                return TranslateString(DaysSpaceHoursTemplate_ShortenedField);
            }
        }

        public static string DaysTemplate_ShortenedField {
              get {
                   return "DaysTemplate_Shortened";
              }
         }
        
        public static string DaysTemplate_Shortened {
            get {
                return TranslateString(DaysTemplate_ShortenedField);
            }
        }

        public static string DollarAmountTemplateField {
              get {
                   return "DollarAmountTemplate";
              }
         }
        
        public static string DollarAmountTemplate {
            get {
                return TranslateString(DollarAmountTemplateField);
            }
        }

        public static string DoubleField {
              get {
                   return "Double";
              }
         }
        
        public static string Double {
            get {
                return TranslateString(DoubleField);
            }
        }

        public static string DownloadingToYourDeviceField {
              get {
                   return "DownloadingToYourDevice";
              }
         }
        
        public static string DownloadingToYourDevice {
            get {
                return TranslateString(DownloadingToYourDeviceField);
            }
        }

        public static string DrinksOnUsSharingField {
              get {
                   return "DrinksOnUsSharing";
              }
         }
        
        public static string DrinksOnUsSharing {
            get {
                return TranslateString(DrinksOnUsSharingField);
            }
        }

        public static string DrinksOnUsSharingTitleField {
              get {
                   return "DrinksOnUsSharingTitle";
              }
         }
        
        public static string DrinksOnUsSharingTitle {
            get {
                return TranslateString(DrinksOnUsSharingTitleField);
            }
        }

        public static string DurationDaysField {
              get {
                   return "DurationDays";
              }
         }
        
        public static string DurationDays {
            get {
                return TranslateString(DurationDaysField);
            }
        }

        public static string DynamicPaytableBetField {
              get {
                   return "DynamicPaytableBet";
              }
         }
        
        public static string DynamicPaytableBet {
            get {
                return TranslateString(DynamicPaytableBetField);
            }
        }

        public static string EmailAddressField {
              get {
                   return "EmailAddress";
              }
         }
        
        public static string EmailAddress {
            get {
                return TranslateString(EmailAddressField);
            }
        }

        public static string Error_VipBox_cantDecodeAvataraField {
              get {
                   return "Error_VipBox_cantDecodeAvatara";
              }
         }
        
        public static string Error_VipBox_cantDecodeAvatara {
            get {
                return TranslateString(Error_VipBox_cantDecodeAvataraField);
            }
        }

        public static string Error_VipBox_cantDownloadAvataraField {
              get {
                   return "Error_VipBox_cantDownloadAvatara";
              }
         }
        
        public static string Error_VipBox_cantDownloadAvatara {
            get {
                return TranslateString(Error_VipBox_cantDownloadAvataraField);
            }
        }

        public static string ExitAppInfoField {
              get {
                   return "ExitAppInfo";
              }
         }
        
        public static string ExitAppInfo {
            get {
                return TranslateString(ExitAppInfoField);
            }
        }

        public static string ExitRenvatraField {
              get {
                   return "ExitRenvatra";
              }
         }
        
        public static string ExitRenvatra {
            get {
                return TranslateString(ExitRenvatraField);
            }
        }

        public static string ExternalSignTemplateField {
              get {
                   return "ExternalSignTemplate";
              }
         }
        
        public static string ExternalSignTemplate {
            get {
                return TranslateString(ExternalSignTemplateField);
            }
        }

        public static string ExtraBenefitsBox_MoreBtnTextField {
              get {
                   return "ExtraBenefitsBox_MoreBtnText";
              }
         }
        
        public static string ExtraBenefitsBox_MoreBtnText {
            get {
                return TranslateString(ExtraBenefitsBox_MoreBtnTextField);
            }
        }

        public static string Facelift_Slot_Bottom_Panel_Active_BetField {
              get {
                   return "Facelift_Slot_Bottom_Panel_Active_Bet";
              }
         }
        
        public static string Facelift_Slot_Bottom_Panel_Active_Bet {
            get {
                return TranslateString(Facelift_Slot_Bottom_Panel_Active_BetField);
            }
        }

        public static string Facelift_Slot_Bottom_Panel_Average_BetField {
              get {
                   return "Facelift_Slot_Bottom_Panel_Average_Bet";
              }
         }
        
        public static string Facelift_Slot_Bottom_Panel_Average_Bet {
            get {
                return TranslateString(Facelift_Slot_Bottom_Panel_Average_BetField);
            }
        }

        public static string Facelift_Slot_Bottom_Panel_Lines_CountField {
              get {
                   return "Facelift_Slot_Bottom_Panel_Lines_Count";
              }
         }
        
        public static string Facelift_Slot_Bottom_Panel_Lines_Count {
            get {
                return TranslateString(Facelift_Slot_Bottom_Panel_Lines_CountField);
            }
        }

        public static string Facelift_Slot_Bottom_Panel_Total_BetField {
              get {
                   return "Facelift_Slot_Bottom_Panel_Total_Bet";
              }
         }
        
        public static string Facelift_Slot_Bottom_Panel_Total_Bet {
            get {
                return TranslateString(Facelift_Slot_Bottom_Panel_Total_BetField);
            }
        }

        public static string Favorites_AddGame_ButtonField {
              get {
                   return "Favorites_AddGame_Button";
              }
         }
        
        public static string Favorites_AddGame_Button {
            get {
                return TranslateString(Favorites_AddGame_ButtonField);
            }
        }

        public static string Favorites_AddGame_DescriptionField {
              get {
                   return "Favorites_AddGame_Description";
              }
         }
        
        public static string Favorites_AddGame_Description {
            get {
                return TranslateString(Favorites_AddGame_DescriptionField);
            }
        }

        public static string Favorites_AddGame_TitleField {
              get {
                   return "Favorites_AddGame_Title";
              }
         }
        
        public static string Favorites_AddGame_Title {
            get {
                return TranslateString(Favorites_AddGame_TitleField);
            }
        }

        public static string Favorites_AddLine1Field {
              get {
                   return "Favorites_AddLine1";
              }
         }
        
        public static string Favorites_AddLine1 {
            get {
                return TranslateString(Favorites_AddLine1Field);
            }
        }

        public static string Favorites_AddLine2Field {
              get {
                   return "Favorites_AddLine2";
              }
         }
        
        public static string Favorites_AddLine2 {
            get {
                return TranslateString(Favorites_AddLine2Field);
            }
        }

        public static string Favorites_DummyIconMobileTextField {
              get {
                   return "Favorites_DummyIconMobileText";
              }
         }
        
        public static string Favorites_DummyIconMobileText {
            get {
                return TranslateString(Favorites_DummyIconMobileTextField);
            }
        }

        public static string Favorites_DummyIconWebTextField {
              get {
                   return "Favorites_DummyIconWebText";
              }
         }
        
        public static string Favorites_DummyIconWebText {
            get {
                return TranslateString(Favorites_DummyIconWebTextField);
            }
        }

        public static string Favorites_RemoveLine1Field {
              get {
                   return "Favorites_RemoveLine1";
              }
         }
        
        public static string Favorites_RemoveLine1 {
            get {
                return TranslateString(Favorites_RemoveLine1Field);
            }
        }

        public static string Favorites_RemoveLine2Field {
              get {
                   return "Favorites_RemoveLine2";
              }
         }
        
        public static string Favorites_RemoveLine2 {
            get {
                return TranslateString(Favorites_RemoveLine2Field);
            }
        }

        public static string Favorites_ServerErrorField {
              get {
                   return "Favorites_ServerError";
              }
         }
        
        public static string Favorites_ServerError {
            get {
                return TranslateString(Favorites_ServerErrorField);
            }
        }

        public static string FeatureClansField {
              get {
                   return "FeatureClans";
              }
         }
        
        public static string FeatureClans {
            get {
                return TranslateString(FeatureClansField);
            }
        }

        public static string FeatureCurrentlyNotAvailableField {
              get {
                   return "FeatureCurrentlyNotAvailable";
              }
         }
        
        public static string FeatureCurrentlyNotAvailable {
            get {
                return TranslateString(FeatureCurrentlyNotAvailableField);
            }
        }

        public static string FeatureOfferBuyButtonTicketsTemplateField {
              get {
                   return "FeatureOfferBuyButtonTicketsTemplate";
              }
         }
        
        public static string FeatureOfferBuyButtonTicketsTemplate {
            get {
                return TranslateString(FeatureOfferBuyButtonTicketsTemplateField);
            }
        }

        public static string FeaturePromoErrorGiftName_DefaultField {
              get {
                   return "FeaturePromoErrorGiftName_Default";
              }
         }
        
        public static string FeaturePromoErrorGiftName_Default {
            get {
                return TranslateString(FeaturePromoErrorGiftName_DefaultField);
            }
        }

        public static string FeaturePromoErrorGiftName_FreeBattlesField {
              get {
                   return "FeaturePromoErrorGiftName_FreeBattles";
              }
         }
        
        public static string FeaturePromoErrorGiftName_FreeBattles {
            get {
                return TranslateString(FeaturePromoErrorGiftName_FreeBattlesField);
            }
        }

        public static string FeaturePromoErrorGiftName_GemsField {
              get {
                   return "FeaturePromoErrorGiftName_Gems";
              }
         }
        
        public static string FeaturePromoErrorGiftName_Gems {
            get {
                return TranslateString(FeaturePromoErrorGiftName_GemsField);
            }
        }

        public static string Feature_promo_collect_error_line0Field {
              get {
                   return "Feature_promo_collect_error_line0";
              }
         }
        
        public static string Feature_promo_collect_error_line0 {
            get {
                return TranslateString(Feature_promo_collect_error_line0Field);
            }
        }

        public static string Feature_promo_collect_error_line1Field {
              get {
                   return "Feature_promo_collect_error_line1";
              }
         }
        
        public static string Feature_promo_collect_error_line1 {
            get {
                return TranslateString(Feature_promo_collect_error_line1Field);
            }
        }

        public static string Feature_promo_collect_error_line2Field {
              get {
                   return "Feature_promo_collect_error_line2";
              }
         }
        
        public static string Feature_promo_collect_error_line2 {
            get {
                return TranslateString(Feature_promo_collect_error_line2Field);
            }
        }

        public static string For_WithSpacesField {
              get {
                   return "For_WithSpaces";
              }
         }
        
        public static string For_WithSpaces {
            get {
                return TranslateString(For_WithSpacesField);
            }
        }

        public static string FortunesOfGoldReelBetField {
              get {
                   return "FortunesOfGoldReelBet";
              }
         }
        
        public static string FortunesOfGoldReelBet {
            get {
                return TranslateString(FortunesOfGoldReelBetField);
            }
        }

        public static string FreeSpinIndicator_MoreOneSpinLeftTextField {
              get {
                   return "FreeSpinIndicator_MoreOneSpinLeftText";
              }
         }
        
        public static string FreeSpinIndicator_MoreOneSpinLeftText {
            get {
                return TranslateString(FreeSpinIndicator_MoreOneSpinLeftTextField);
            }
        }

        public static string FreeSpinIndicator_OneSpinLeftTextField {
              get {
                   return "FreeSpinIndicator_OneSpinLeftText";
              }
         }
        
        public static string FreeSpinIndicator_OneSpinLeftText {
            get {
                return TranslateString(FreeSpinIndicator_OneSpinLeftTextField);
            }
        }

        public static string FriendScoreboardGiftPopup_CountNotAvailableField {
              get {
                   return "FriendScoreboardGiftPopup_CountNotAvailable";
              }
         }
        
        public static string FriendScoreboardGiftPopup_CountNotAvailable {
            get {
                return TranslateString(FriendScoreboardGiftPopup_CountNotAvailableField);
            }
        }

        public static string FriendScoreboardGiftPopup_XOutOfYField {
              get {
                   return "FriendScoreboardGiftPopup_XOutOfY";
              }
         }
        
        public static string FriendScoreboardGiftPopup_XOutOfY {
            get {
                return TranslateString(FriendScoreboardGiftPopup_XOutOfYField);
            }
        }

        public static string FriendScoreboardTopWinSharingField {
              get {
                   return "FriendScoreboardTopWinSharing";
              }
         }
        
        public static string FriendScoreboardTopWinSharing {
            get {
                return TranslateString(FriendScoreboardTopWinSharingField);
            }
        }

        public static string FriendScoreboardTopWinSharingTitleField {
              get {
                   return "FriendScoreboardTopWinSharingTitle";
              }
         }
        
        public static string FriendScoreboardTopWinSharingTitle {
            get {
                return TranslateString(FriendScoreboardTopWinSharingTitleField);
            }
        }

        public static string FriendScoreboard_ClickAndHoldField {
              get {
                   return "FriendScoreboard_ClickAndHold";
              }
         }
        
        public static string FriendScoreboard_ClickAndHold {
            get {
                return TranslateString(FriendScoreboard_ClickAndHoldField);
            }
        }

        public static string FriendScoreboard_ClickToGiftField {
              get {
                   return "FriendScoreboard_ClickToGift";
              }
         }
        
        public static string FriendScoreboard_ClickToGift {
            get {
                return TranslateString(FriendScoreboard_ClickToGiftField);
            }
        }

        public static string FriendScoreboard_MeField {
              get {
                   return "FriendScoreboard_Me";
              }
         }
        
        public static string FriendScoreboard_Me {
            get {
                return TranslateString(FriendScoreboard_MeField);
            }
        }

        public static string FriendScoreboard_Notification_BragConfirmationField {
              get {
                   return "FriendScoreboard_Notification_BragConfirmation";
              }
         }
        
        public static string FriendScoreboard_Notification_BragConfirmation {
            get {
                return TranslateString(FriendScoreboard_Notification_BragConfirmationField);
            }
        }

        public static string FriendScoreboard_Notification_BragMessageField {
              get {
                   return "FriendScoreboard_Notification_BragMessage";
              }
         }
        
        public static string FriendScoreboard_Notification_BragMessage {
            get {
                return TranslateString(FriendScoreboard_Notification_BragMessageField);
            }
        }

        public static string FriendScoreboard_Notification_YouHaveJustBeatField {
              get {
                   return "FriendScoreboard_Notification_YouHaveJustBeat";
              }
         }
        
        public static string FriendScoreboard_Notification_YouHaveJustBeat {
            get {
                return TranslateString(FriendScoreboard_Notification_YouHaveJustBeatField);
            }
        }

        public static string FriendScoreboard_SpinMoreField {
              get {
                   return "FriendScoreboard_SpinMore";
              }
         }
        
        public static string FriendScoreboard_SpinMore {
            get {
                return TranslateString(FriendScoreboard_SpinMoreField);
            }
        }

        public static string FriendScoreboard_TapAndHoldField {
              get {
                   return "FriendScoreboard_TapAndHold";
              }
         }
        
        public static string FriendScoreboard_TapAndHold {
            get {
                return TranslateString(FriendScoreboard_TapAndHoldField);
            }
        }

        public static string FriendScoreboard_TapToGiftField {
              get {
                   return "FriendScoreboard_TapToGift";
              }
         }
        
        public static string FriendScoreboard_TapToGift {
            get {
                return TranslateString(FriendScoreboard_TapToGiftField);
            }
        }

        public static string FriendScoreboard_UnknownField {
              get {
                   return "FriendScoreboard_Unknown";
              }
         }
        
        public static string FriendScoreboard_Unknown {
            get {
                return TranslateString(FriendScoreboard_UnknownField);
            }
        }

        public static string FriendScoreboard_Unlocked_At_levelField {
              get {
                   return "FriendScoreboard_Unlocked_At_level";
              }
         }
        
        public static string FriendScoreboard_Unlocked_At_level {
            get {
                return TranslateString(FriendScoreboard_Unlocked_At_levelField);
            }
        }

        public static string FriendsPurchaseGiftCardField {
              get {
                   return "FriendsPurchaseGiftCard";
              }
         }
        
        public static string FriendsPurchaseGiftCard {
            get {
                return TranslateString(FriendsPurchaseGiftCardField);
            }
        }

        public static string Friends_UnknownField {
              get {
                   return "Friends_Unknown";
              }
         }
        
        public static string Friends_Unknown {
            get {
                return TranslateString(Friends_UnknownField);
            }
        }

        public static string FromField {
              get {
                   return "From";
              }
         }
        
        public static string From {
            get {
                return TranslateString(FromField);
            }
        }

        public static string FromDiamondField {
              get {
                   return "FromDiamond";
              }
         }
        
        public static string FromDiamond {
            get {
                return TranslateString(FromDiamondField);
            }
        }

        public static string GCP_CollectCards_ReceivedSeveralField {
              get {
                   return "GCP_CollectCards_ReceivedSeveral";
              }
         }
        
        public static string GCP_CollectCards_ReceivedSeveral {
            get {
                return TranslateString(GCP_CollectCards_ReceivedSeveralField);
            }
        }

        public static string GCP_CollectCards_ReceivedSingleField {
              get {
                   return "GCP_CollectCards_ReceivedSingle";
              }
         }
        
        public static string GCP_CollectCards_ReceivedSingle {
            get {
                return TranslateString(GCP_CollectCards_ReceivedSingleField);
            }
        }

        public static string GCP_CollectCards_SeveralField {
              get {
                   return "GCP_CollectCards_Several";
              }
         }
        
        public static string GCP_CollectCards_Several {
            get {
                return TranslateString(GCP_CollectCards_SeveralField);
            }
        }

        public static string GCP_CollectCards_SingleField {
              get {
                   return "GCP_CollectCards_Single";
              }
         }
        
        public static string GCP_CollectCards_Single {
            get {
                return TranslateString(GCP_CollectCards_SingleField);
            }
        }

        public static string GCP_LottoBonusAmountOfCoinsField {
              get {
                   return "GCP_LottoBonusAmountOfCoins";
              }
         }
        
        public static string GCP_LottoBonusAmountOfCoins {
            get {
                return TranslateString(GCP_LottoBonusAmountOfCoinsField);
            }
        }

        public static string GCP_LottoFree_TitleField {
              get {
                   return "GCP_LottoFree_Title";
              }
         }
        
        public static string GCP_LottoFree_Title {
            get {
                return TranslateString(GCP_LottoFree_TitleField);
            }
        }

        public static string GCP_LottoPremium_TitleField {
              get {
                   return "GCP_LottoPremium_Title";
              }
         }
        
        public static string GCP_LottoPremium_Title {
            get {
                return TranslateString(GCP_LottoPremium_TitleField);
            }
        }

        public static string GCP_SlotoClans_Bonus_DescriptionField {
              get {
                   return "GCP_SlotoClans_Bonus_Description";
              }
         }
        
        public static string GCP_SlotoClans_Bonus_Description {
            get {
                return TranslateString(GCP_SlotoClans_Bonus_DescriptionField);
            }
        }

        public static string GCP_SlotoClans_Bonus_TitleField {
              get {
                   return "GCP_SlotoClans_Bonus_Title";
              }
         }
        
        public static string GCP_SlotoClans_Bonus_Title {
            get {
                return TranslateString(GCP_SlotoClans_Bonus_TitleField);
            }
        }

        public static string GCP_SlotoClans_Challenges_Coins_RewardField {
              get {
                   return "GCP_SlotoClans_Challenges_Coins_Reward";
              }
         }
        
        public static string GCP_SlotoClans_Challenges_Coins_Reward {
            get {
                return TranslateString(GCP_SlotoClans_Challenges_Coins_RewardField);
            }
        }

        public static string GCP_SlotoClans_Challenges_Final_Reward_SubTitleField {
              get {
                   return "GCP_SlotoClans_Challenges_Final_Reward_SubTitle";
              }
         }
        
        public static string GCP_SlotoClans_Challenges_Final_Reward_SubTitle {
            get {
                return TranslateString(GCP_SlotoClans_Challenges_Final_Reward_SubTitleField);
            }
        }

        public static string GCP_SlotoClans_Challenges_Mid_Reward_SubTitleField {
              get {
                   return "GCP_SlotoClans_Challenges_Mid_Reward_SubTitle";
              }
         }
        
        public static string GCP_SlotoClans_Challenges_Mid_Reward_SubTitle {
            get {
                return TranslateString(GCP_SlotoClans_Challenges_Mid_Reward_SubTitleField);
            }
        }

        public static string GCP_SlotoClans_Challenges_TitleField {
              get {
                   return "GCP_SlotoClans_Challenges_Title";
              }
         }
        
        public static string GCP_SlotoClans_Challenges_Title {
            get {
                return TranslateString(GCP_SlotoClans_Challenges_TitleField);
            }
        }

        public static string GCP_SlotoClans_Trade_DescriptionField {
              get {
                   return "GCP_SlotoClans_Trade_Description";
              }
         }
        
        public static string GCP_SlotoClans_Trade_Description {
            get {
                return TranslateString(GCP_SlotoClans_Trade_DescriptionField);
            }
        }

        public static string GCP_SlotoClans_Trade_TitleField {
              get {
                   return "GCP_SlotoClans_Trade_Title";
              }
         }
        
        public static string GCP_SlotoClans_Trade_Title {
            get {
                return TranslateString(GCP_SlotoClans_Trade_TitleField);
            }
        }

        public static string GameManiaStringField {
              get {
                   return "GameManiaString";
              }
         }
        
        public static string GameManiaString {
            get {
                return TranslateString(GameManiaStringField);
            }
        }

        public static string GemsField {
              get {
                   return "Gems";
              }
         }
        
        public static string Gems {
            get {
                return TranslateString(GemsField);
            }
        }

        public static string GemsMissingForGoldenSpinField {
              get {
                   return "GemsMissingForGoldenSpin";
              }
         }
        
        public static string GemsMissingForGoldenSpin {
            get {
                return TranslateString(GemsMissingForGoldenSpinField);
            }
        }

        public static string GemsMissingForLPBField {
              get {
                   return "GemsMissingForLPB";
              }
         }
        
        public static string GemsMissingForLPB {
            get {
                return TranslateString(GemsMissingForLPBField);
            }
        }

        public static string GemsMissingForPiggyField {
              get {
                   return "GemsMissingForPiggy";
              }
         }
        
        public static string GemsMissingForPiggy {
            get {
                return TranslateString(GemsMissingForPiggyField);
            }
        }

        public static string GemsRewardLevelUpField {
              get {
                   return "GemsRewardLevelUp";
              }
         }
        
        public static string GemsRewardLevelUp {
            get {
                return TranslateString(GemsRewardLevelUpField);
            }
        }

        public static string GemsRewardMegaBonusField {
              get {
                   return "GemsRewardMegaBonus";
              }
         }
        
        public static string GemsRewardMegaBonus {
            get {
                return TranslateString(GemsRewardMegaBonusField);
            }
        }

        public static string Gems_UpperField {
              get {
                   return "Gems_Upper";
              }
         }
        
        public static string Gems_Upper {
            get {
                return TranslateString(Gems_UpperField);
            }
        }

        public static string Gems_gift_descriptionField {
              get {
                   return "Gems_gift_description";
              }
         }
        
        public static string Gems_gift_description {
            get {
                return TranslateString(Gems_gift_descriptionField);
            }
        }

        public static string GetNumberField {
              get {
                   return "GetNumber";
              }
         }
        
        public static string GetNumber {
            get {
                return TranslateString(GetNumberField);
            }
        }

        public static string GiftCouldNotBeCollectedField {
              get {
                   return "GiftCouldNotBeCollected";
              }
         }
        
        public static string GiftCouldNotBeCollected {
            get {
                return TranslateString(GiftCouldNotBeCollectedField);
            }
        }

        public static string GiftManager_text_10FreeSpinsField {
              get {
                   return "GiftManager_text_10FreeSpins";
              }
         }
        
        public static string GiftManager_text_10FreeSpins {
            get {
                return TranslateString(GiftManager_text_10FreeSpinsField);
            }
        }

        public static string GiftManager_text_5FreeSpinsField {
              get {
                   return "GiftManager_text_5FreeSpins";
              }
         }
        
        public static string GiftManager_text_5FreeSpins {
            get {
                return TranslateString(GiftManager_text_5FreeSpinsField);
            }
        }

        public static string GiftManager_text_Body_CollectiblesCardField {
              get {
                   return "GiftManager_text_Body_CollectiblesCard";
              }
         }
        
        public static string GiftManager_text_Body_CollectiblesCard {
            get {
                return TranslateString(GiftManager_text_Body_CollectiblesCardField);
            }
        }

        public static string GiftManager_text_FreeCoinsForYouField {
              get {
                   return "GiftManager_text_FreeCoinsForYou";
              }
         }
        
        public static string GiftManager_text_FreeCoinsForYou {
            get {
                return TranslateString(GiftManager_text_FreeCoinsForYouField);
            }
        }

        public static string GiftManager_text_MysteryGiftField {
              get {
                   return "GiftManager_text_MysteryGift";
              }
         }
        
        public static string GiftManager_text_MysteryGift {
            get {
                return TranslateString(GiftManager_text_MysteryGiftField);
            }
        }

        public static string GiftManager_text_ThankYouCoinsField {
              get {
                   return "GiftManager_text_ThankYouCoins";
              }
         }
        
        public static string GiftManager_text_ThankYouCoins {
            get {
                return TranslateString(GiftManager_text_ThankYouCoinsField);
            }
        }

        public static string GiftManager_text_ThankYouFreeSpinsField {
              get {
                   return "GiftManager_text_ThankYouFreeSpins";
              }
         }
        
        public static string GiftManager_text_ThankYouFreeSpins {
            get {
                return TranslateString(GiftManager_text_ThankYouFreeSpinsField);
            }
        }

        public static string GiftManager_text_ThankYouMysteryGiftField {
              get {
                   return "GiftManager_text_ThankYouMysteryGift";
              }
         }
        
        public static string GiftManager_text_ThankYouMysteryGift {
            get {
                return TranslateString(GiftManager_text_ThankYouMysteryGiftField);
            }
        }

        public static string GiftManager_text_Title_CollectiblesCardField {
              get {
                   return "GiftManager_text_Title_CollectiblesCard";
              }
         }
        
        public static string GiftManager_text_Title_CollectiblesCard {
            get {
                return TranslateString(GiftManager_text_Title_CollectiblesCardField);
            }
        }

        public static string Gift_Sender_GiftBackField {
              get {
                   return "Gift_Sender_GiftBack";
              }
         }
        
        public static string Gift_Sender_GiftBack {
            get {
                return TranslateString(Gift_Sender_GiftBackField);
            }
        }

        public static string GiftsCategory_1Field {
              get {
                   return "GiftsCategory_1";
              }
         }
        
        public static string GiftsCategory_1 {
            get {
                return TranslateString(GiftsCategory_1Field);
            }
        }

        public static string GiftsCategory_2Field {
              get {
                   return "GiftsCategory_2";
              }
         }
        
        public static string GiftsCategory_2 {
            get {
                return TranslateString(GiftsCategory_2Field);
            }
        }

        public static string GiftsCategory_3Field {
              get {
                   return "GiftsCategory_3";
              }
         }
        
        public static string GiftsCategory_3 {
            get {
                return TranslateString(GiftsCategory_3Field);
            }
        }

        public static string GiftsCategory_4Field {
              get {
                   return "GiftsCategory_4";
              }
         }
        
        public static string GiftsCategory_4 {
            get {
                return TranslateString(GiftsCategory_4Field);
            }
        }

        public static string Go4It_Gift_Coins_TextField {
              get {
                   return "Go4It_Gift_Coins_Text";
              }
         }
        
        public static string Go4It_Gift_Coins_Text {
            get {
                return TranslateString(Go4It_Gift_Coins_TextField);
            }
        }

        public static string Go4It_Header_TextField {
              get {
                   return "Go4It_Header_Text";
              }
         }
        
        public static string Go4It_Header_Text {
            get {
                return TranslateString(Go4It_Header_TextField);
            }
        }

        public static string Go4It_Several_Rewards_TextField {
              get {
                   return "Go4It_Several_Rewards_Text";
              }
         }
        
        public static string Go4It_Several_Rewards_Text {
            get {
                return TranslateString(Go4It_Several_Rewards_TextField);
            }
        }

        public static string Go4It_Timer_DayField {
              get {
                   return "Go4It_Timer_Day";
              }
         }
        
    }
}
