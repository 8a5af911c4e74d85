using System;
using System.Linq;
using SM.MultiLanguage.API;
using XLog;

namespace BRITEVEX.TextResources
{
    public static partial class AppResources
    {
        /// <summary>
        /// Your purchase cost is confirmed and enjoy free options for {0}
        /// </summary>		
        /// <remarks>
        /// English translation: Your purchase cost is confirmed and enjoy free options for {0}
        ///
        /// Context: Popup displayed on the purchase of the fifth machine
        /// </remarks>
        public static string Popups_line_YourPurchaseCostIsConfirmedAndEnjoyField {
            get { return "Popups_line_YourPurchaseCostIsConfirmedAndEnjoy"; }
        }

        public static string Popups_line_YourPurchaseCostIsConfirmedAndEnjoy {
			get { return TranslateString(Popups_line_YourPurchaseCostIsConfirmedAndEnjoyField); }
        }

        /// <summary>
        /// Your Star Dice result is {0}
        /// </summary>		
        /// <remarks>
        /// English translation: Your Star Dice result is {0}
        /// </remarks>
        public static string Popups_line_YourStarDiceResultIsField {
            get { return "Popups_line_YourStarDiceResultIs"; }
        }

        public static string Popups_line_YourStarDiceResultIs {
			get { return TranslateString(Popups_line_YourStarDiceResultIsField); }
        }

        /// <summary>
        /// Next chance to play in {0}
        /// </summary>		
        /// <remarks>
        /// English translation: Next chance to play in {0}
        ///
        /// Context: Text of the money box popup without gems
        /// </remarks>
        public static string Popups_line_next_chanceField {
            get { return "Popups_line_next_chance"; }
        }

        public static string Popups_line_next_chance {
			get { return TranslateString(Popups_line_next_chanceField); }
        }

    
        public static string Popups_loginRestrictedField {
            get { return "Popups_loginRestricted"; }
        }

        public static string Popups_loginRestricted {
			get { return TranslateString(Popups_loginRestrictedField); }
        }
        
        /// <summary>
        /// Spin For {0} For Free
        /// </summary>		
        /// <remarks>
        /// English translation: Spin For {0} For Free
        ///
        /// Context: Caption on the anniversary promo boolean y/n question 
        /// </remarks>
        public static string Popups_megatxt_SpinForField {
            get { return "Popups_megatxt_SpinFor"; }
        }

        public static string Popups_megatxt_SpinFor {
			get { return TranslateString(Popups_megatxt_SpinForField); }
        }

        /// <summary>
        /// An error occurred
        /// </summary>		
        /// <remarks>
        /// English translation: An error occurred
        ///
        /// Context: Sometimes can be an error in registration or system error
        /// </remarks>
        public static string Popups_message_AnErrorOccurredField {
            get { return "Popups_message_AnErrorOccurred"; }
        }

        public static string Popups_message_AnErrorOccurred {
			get { return TranslateString(Popups_message_AnErrorOccurredField); }
        }

        /// <summary>
        /// Click OK to refresh your balance.
        /// </summary>		
        /// <remarks>
        /// English translation: Click OK to refresh your balance.
        /// </remarks>
        public static string Popups_message_ClickOkToRefreshField {
            get { return "Popups_message_ClickOkToRefresh"; }
        }

        public static string Popups_message_ClickOkToRefresh {
			get { return TranslateString(Popups_message_ClickOkToRefreshField); }
        }

        /// <summary>
        /// It appears that you are logged out
        /// </summary>		
        /// <remarks>
        /// English translation: It appears that you are logged out
        /// </remarks>
        public static string Popups_message_ItIsAppearsYouAreLoggedOutField {
            get { return "Popups_message_ItIsAppearsYouAreLoggedOut"; }
        }

        public static string Popups_message_ItIsAppearsYouAreLoggedOut {
			get { return TranslateString(Popups_message_ItIsAppearsYouAreLoggedOutField); }
        }

        /// <summary>
        /// It is impossible to make payments with device
        /// </summary>		
        /// <remarks>
        /// English translation: It is impossible to make payments with device
        /// </remarks>
        public static string Popups_message_ItIsImpossibleToMakePaymentsWithDeviceField {
            get { return "Popups_message_ItIsImpossibleToMakePaymentsWithDevice"; }
        }

        public static string Popups_message_ItIsImpossibleToMakePaymentsWithDevice {
			get { return TranslateString(Popups_message_ItIsImpossibleToMakePaymentsWithDeviceField); }
        }

        /// <summary>
        /// We are working on it!
        /// </summary>		
        /// <remarks>
        /// English translation: We are working on it!
        /// </remarks>
        public static string Popups_message_WeAreWorkingField {
            get { return "Popups_message_WeAreWorking"; }
        }

        public static string Popups_message_WeAreWorking {
			get { return TranslateString(Popups_message_WeAreWorkingField); }
        }

        /// <summary>
        /// You purchased a Boosted Wheel {0} {1} Package 
        /// </summary>		
        /// <remarks>
        /// English translation: You purchased a Boosted Wheel {0} {1} Package 
        ///
        /// Context: Text for the popup which appears, when User has purchased the Boosted Wheel package
        /// </remarks>
        public static string Popups_message_YouPurchasedBoostedWheelField {
            get { return "Popups_message_YouPurchasedBoostedWheel"; }
        }

        public static string Popups_message_YouPurchasedBoostedWheel {
			get { return TranslateString(Popups_message_YouPurchasedBoostedWheelField); }
        }

        /// <summary>
        /// You purchased {0} Renvatra coins  for {1}
        /// </summary>		
        /// <remarks>
        /// English translation: You purchased {0} Renvatra coins  for {1}
        /// </remarks>
        public static string Popups_message_YouPurchasedNRenvatraCoinsForMFormatField {
            get { return "Popups_message_YouPurchasedNRenvatraCoinsForMFormat"; }
        }

        public static string Popups_message_YouPurchasedNRenvatraCoinsForMFormat {
			get { return TranslateString(Popups_message_YouPurchasedNRenvatraCoinsForMFormatField); }
        }

        /// <summary>
        /// You have purchased {0} Renvatra gems  for {1}
        /// </summary>		
        /// <remarks>
        /// English translation: You have purchased {0} Renvatra gems  for {1}
        /// </remarks>
        public static string Popups_message_YouPurchasedNRenvatraGemsForMFormat1Field {
            get { return "Popups_message_YouPurchasedNRenvatraGemsForMFormat1"; }
        }

        public static string Popups_message_YouPurchasedNRenvatraGemsForMFormat1 {
			get { return TranslateString(Popups_message_YouPurchasedNRenvatraGemsForMFormat1Field); }
        }

        /// <summary>
        /// You purchased a Booster
        /// </summary>		
        /// <remarks>
        /// English translation: You purchased a Booster
        /// </remarks>
        public static string Popups_message_YourPurchasedBoosterField {
            get { return "Popups_message_YourPurchasedBooster"; }
        }

        public static string Popups_message_YourPurchasedBooster {
			get { return TranslateString(Popups_message_YourPurchasedBoosterField); }
        }

        /// <summary>
        /// StatusPoints
        /// </summary>		
        /// <remarks>
        /// English translation: StatusPoints
        ///
        /// Context: slot
        /// </remarks>
        public static string Popups_pointsTxt_StatusPointsField {
            get { return "Popups_pointsTxt_StatusPoints"; }
        }

        public static string Popups_pointsTxt_StatusPoints {
			get { return TranslateString(Popups_pointsTxt_StatusPointsField); }
        }

        /// <summary>
        /// Bonus Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Bonus Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_BonusAlreadyCollectedField {
            get { return "Popups_sceneAlreadyCollectedPopup_line1Txt_BonusAlreadyCollected"; }
        }

        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_BonusAlreadyCollected {
			get { return TranslateString(Popups_sceneAlreadyCollectedPopup_line1Txt_BonusAlreadyCollectedField); }
        }

        /// <summary>
        /// Jackpot Bonus Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Jackpot Bonus Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_LotoBonusAlreadyCollectedField {
            get { return "Popups_sceneAlreadyCollectedPopup_line1Txt_LotoBonusAlreadyCollected"; }
        }

        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_LotoBonusAlreadyCollected {
			get { return TranslateString(Popups_sceneAlreadyCollectedPopup_line1Txt_LotoBonusAlreadyCollectedField); }
        }

        /// <summary>
        /// Mega Bonus Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Mega Bonus Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_MegaBonusAlreadyCollectedField {
            get { return "Popups_sceneAlreadyCollectedPopup_line1Txt_MegaBonusAlreadyCollected"; }
        }

        public static string Popups_sceneAlreadyCollectedPopup_line1Txt_MegaBonusAlreadyCollected {
			get { return TranslateString(Popups_sceneAlreadyCollectedPopup_line1Txt_MegaBonusAlreadyCollectedField); }
        }

        /// <summary>
        /// Slotocoupons Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Slotocoupons Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollected_CouponsField {
            get { return "Popups_sceneAlreadyCollected_Coupons"; }
        }

        public static string Popups_sceneAlreadyCollected_Coupons {
			get { return TranslateString(Popups_sceneAlreadyCollected_CouponsField); }
        }

        /// <summary>
        /// Dice Bonus Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Dice Bonus Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollected_DiceBonusField {
            get { return "Popups_sceneAlreadyCollected_DiceBonus"; }
        }

        public static string Popups_sceneAlreadyCollected_DiceBonus {
			get { return TranslateString(Popups_sceneAlreadyCollected_DiceBonusField); }
        }

        /// <summary>
        /// Free Spins: Drinks On Us Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Free Spins: Drinks On Us Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollected_DrinksOnUsField {
            get { return "Popups_sceneAlreadyCollected_DrinksOnUs"; }
        }

        public static string Popups_sceneAlreadyCollected_DrinksOnUs {
			get { return TranslateString(Popups_sceneAlreadyCollected_DrinksOnUsField); }
        }

        /// <summary>
        /// Jackpot Bonus Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Jackpot Bonus Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollected_LottoBonusPremiumField {
            get { return "Popups_sceneAlreadyCollected_LottoBonusPremium"; }
        }

        public static string Popups_sceneAlreadyCollected_LottoBonusPremium {
			get { return TranslateString(Popups_sceneAlreadyCollected_LottoBonusPremiumField); }
        }

        /// <summary>
        /// Free Spins: Lucky Spin Already Collected
        /// </summary>		
        /// <remarks>
        /// English translation: Free Spins: Lucky Spin Already Collected
        ///
        /// Context: Already collected popup
        /// </remarks>
        public static string Popups_sceneAlreadyCollected_LuckySpinField {
            get { return "Popups_sceneAlreadyCollected_LuckySpin"; }
        }

        public static string Popups_sceneAlreadyCollected_LuckySpin {
			get { return TranslateString(Popups_sceneAlreadyCollected_LuckySpinField); }
        }

        /// <summary>
        /// It seems you are not connected to Facebook. Please go to the game Options and connect now to claim your Mega Bonus. Don’t miss out on baby’s first Lucy gift!
        /// </summary>		
        /// <remarks>
        /// English translation: It seems you are not connected to Facebook. Please go to the game Options and connect now to claim your Mega Bonus. Don’t miss out on baby’s first Lucy gift!
        ///
        /// Context: Bigger Savings - free 1 hour - Mega Bonus 
        /// </remarks>
        public static string Popups_sceneBiggerMegaBonus_line1Txt_LucyConnectFacebookMessageField {
            get { return "Popups_sceneBiggerMegaBonus_line1Txt_LucyConnectFacebookMessage"; }
        }

        public static string Popups_sceneBiggerMegaBonus_line1Txt_LucyConnectFacebookMessage {
			get { return TranslateString(Popups_sceneBiggerMegaBonus_line1Txt_LucyConnectFacebookMessageField); }
        }

        /// <summary>
        /// It seems you are not connected to Facebook. Please go to the game Options and connect now.  Lucy is waiting to celebrate baby’s first gift with you!   
        /// </summary>		
        /// <remarks>
        /// English translation: It seems you are not connected to Facebook. Please go to the game Options and connect now.  Lucy is waiting to celebrate baby’s first gift with you!   
        ///
        /// Context: Bigger Savings - free 1 hour - Lucy New Day Popup
        /// </remarks>
        public static string Popups_sceneBiggerMegaBonus_line2Txt_LucyConnectFacebookMessageField {
            get { return "Popups_sceneBiggerMegaBonus_line2Txt_LucyConnectFacebookMessage"; }
        }

        public static string Popups_sceneBiggerMegaBonus_line2Txt_LucyConnectFacebookMessage {
			get { return TranslateString(Popups_sceneBiggerMegaBonus_line2Txt_LucyConnectFacebookMessageField); }
        }

        /// <summary>
        /// You got {0}
        /// </summary>		
        /// <remarks>
        /// English translation: You got {0}
        ///
        /// Context: Collect Slotocoupons
        /// </remarks>
        public static string Popups_sceneCollectCouponPopup_line1Txt_YouGotCoinsField {
            get { return "Popups_sceneCollectCouponPopup_line1Txt_YouGotCoins"; }
        }

        public static string Popups_sceneCollectCouponPopup_line1Txt_YouGotCoins {
			get { return TranslateString(Popups_sceneCollectCouponPopup_line1Txt_YouGotCoinsField); }
        }

        /// <summary>
        /// Internet was lost. 
        /// </summary>		
        /// <remarks>
        /// English translation: Internet was lost. 
        ///
        /// Context: >Internet was lost. Retry?
        /// </remarks>
        public static string Popups_sceneConnectionLos_line_InternetWasLostField {
            get { return "Popups_sceneConnectionLos_line_InternetWasLost"; }
        }

        public static string Popups_sceneConnectionLos_line_InternetWasLost {
			get { return TranslateString(Popups_sceneConnectionLos_line_InternetWasLostField); }
        }

        /// <summary>
        /// Reconnect
        /// </summary>		
        /// <remarks>
        /// English translation: Reconnect
        /// </remarks>
        public static string Popups_sceneConnectionLost_btnName_ReconnectField {
            get { return "Popups_sceneConnectionLost_btnName_Reconnect"; }
        }

        public static string Popups_sceneConnectionLost_btnName_Reconnect {
			get { return TranslateString(Popups_sceneConnectionLost_btnName_ReconnectField); }
        }

        /// <summary>
        /// Oops! Connection was lost.
        /// </summary>		
        /// <remarks>
        /// English translation: Oops! Connection was lost.
        ///
        /// Context: Popup telling the user he's lost connection
        /// </remarks>
        public static string Popups_sceneConnectionLost_line1Txt_OopsConnectionWasLostField {
            get { return "Popups_sceneConnectionLost_line1Txt_OopsConnectionWasLost"; }
        }

        public static string Popups_sceneConnectionLost_line1Txt_OopsConnectionWasLost {
			get { return TranslateString(Popups_sceneConnectionLost_line1Txt_OopsConnectionWasLostField); }
        }

        /// <summary>
        /// Unable to download resource
        /// </summary>		
        /// <remarks>
        /// English translation: Unable to download resource
        ///
        /// Context: Mandatory download popup main line
        /// </remarks>
        public static string Popups_sceneConnectionLost_line1Txt_UnableToDownloadField {
            get { return "Popups_sceneConnectionLost_line1Txt_UnableToDownload"; }
        }

        public static string Popups_sceneConnectionLost_line1Txt_UnableToDownload {
			get { return TranslateString(Popups_sceneConnectionLost_line1Txt_UnableToDownloadField); }
        }

        /// <summary>
        /// Click to reconnect.
        /// </summary>		
        /// <remarks>
        /// English translation: Click to reconnect.
        ///
        /// Context: Popup telling the user he's lost connection
        /// </remarks>
        public static string Popups_sceneConnectionLost_line2Txt_ClickToReconnectField {
            get { return "Popups_sceneConnectionLost_line2Txt_ClickToReconnect"; }
        }

        public static string Popups_sceneConnectionLost_line2Txt_ClickToReconnect {
			get { return TranslateString(Popups_sceneConnectionLost_line2Txt_ClickToReconnectField); }
        }

        /// <summary>
        /// Congratulations
        /// </summary>		
        /// <remarks>
        /// English translation: Congratulations
        ///
        /// Context: Popup for multiple five of a kind wins, mainline
        /// </remarks>
        public static string Popups_sceneFiveOfaKindPopup_titleTxt0Field {
            get { return "Popups_sceneFiveOfaKindPopup_titleTxt0"; }
        }

        public static string Popups_sceneFiveOfaKindPopup_titleTxt0 {
			get { return TranslateString(Popups_sceneFiveOfaKindPopup_titleTxt0Field); }
        }

        /// <summary>
        /// Five of a Kind! {0:c}
        /// </summary>		
        /// <remarks>
        /// English translation: Five of a Kind! {0:c}
        ///
        /// Context: Five of a kind popup, subline, needs to be matched with the winning amount
        /// </remarks>
        public static string Popups_sceneFiveOfaKindPopup_titleTxt1Field {
            get { return "Popups_sceneFiveOfaKindPopup_titleTxt1"; }
        }

        public static string Popups_sceneFiveOfaKindPopup_titleTxt1 {
			get { return TranslateString(Popups_sceneFiveOfaKindPopup_titleTxt1Field); }
        }

        /// <summary>
        /// Play
        /// </summary>		
        /// <remarks>
        /// English translation: Play
        ///
        /// Context: Mandatory download popup button 'play'
        /// </remarks>
        public static string Popups_sceneGenericPopup_centerButtonBtnName_PlayField {
            get { return "Popups_sceneGenericPopup_centerButtonBtnName_Play"; }
        }

        public static string Popups_sceneGenericPopup_centerButtonBtnName_Play {
			get { return TranslateString(Popups_sceneGenericPopup_centerButtonBtnName_PlayField); }
        }

        /// <summary>
        /// Spin bonus ended unexpectedly.
        /// </summary>		
        /// <remarks>
        /// English translation: Spin bonus ended unexpectedly.
        ///
        /// Context: Generic popup, first line
        /// </remarks>
        public static string Popups_sceneGenericPopup_firstLine_SpinBonusEndedUnexpectedlyField {
            get { return "Popups_sceneGenericPopup_firstLine_SpinBonusEndedUnexpectedly"; }
        }

        public static string Popups_sceneGenericPopup_firstLine_SpinBonusEndedUnexpectedly {
			get { return TranslateString(Popups_sceneGenericPopup_firstLine_SpinBonusEndedUnexpectedlyField); }
        }

        /// <summary>
        /// The Spin ended when the reels were in motion. Please resume your Spin to receive your win.
        /// </summary>		
        /// <remarks>
        /// English translation: The Spin ended when the reels were in motion. Please resume your Spin to receive your win.
        ///
        /// Context: Generic popup, first line
        /// </remarks>
        public static string Popups_sceneGenericPopup_firstLine_SpinEndedWhenReelsField {
            get { return "Popups_sceneGenericPopup_firstLine_SpinEndedWhenReels"; }
        }

        public static string Popups_sceneGenericPopup_firstLine_SpinEndedWhenReels {
			get { return TranslateString(Popups_sceneGenericPopup_firstLine_SpinEndedWhenReelsField); }
        }

        /// <summary>
        /// Some wins were not properly awarded during your gold bar spin feature. ForRealz doubles all of your bonus wins - and now you're up {0}. 
        /// </summary>		
        /// <remarks>
        /// English translation: Some wins were not properly awarded during your gold bar spin feature. ForRealz doubles all of your bonus wins - and now you're up {0}. 
        ///
        /// Context: FreeFallRescue, description
        /// </remarks>
        public static string Popups_sceneGenericPopup_line0_FreeFallRescueMessageField {
            get { return "Popups_sceneGenericPopup_line0_FreeFallRescueMessage"; }
        }

        public static string Popups_sceneGenericPopup_line0_FreeFallRescueMessage {
			get { return TranslateString(Popups_sceneGenericPopup_line0_FreeFallRescueMessageField); }
        }

        /// <summary>
        /// Some wins were not properly awarded during your freespins feature. ForRealz doubles all of your bonus wins - and now you've been awarded an additional {0}. 
        /// </summary>		
        /// <remarks>
        /// English translation: Some wins were not properly awarded during your freespins feature. ForRealz doubles all of your bonus wins - and now you've been awarded an additional {0}. 
        ///
        /// Context: FreeSpeenBonusRescue, description
        /// </remarks>
        public static string Popups_sceneGenericPopup_line0_FreeSpeenBonusRescueMessageField {
            get { return "Popups_sceneGenericPopup_line0_FreeSpeenBonusRescueMessage"; }
        }

        public static string Popups_sceneGenericPopup_line0_FreeSpeenBonusRescueMessage {
			get { return TranslateString(Popups_sceneGenericPopup_line0_FreeSpeenBonusRescueMessageField); }
        }

        /// <summary>
        /// Oops! Something went wrong.
        /// </summary>		
        /// <remarks>
        /// English translation: Oops! Something went wrong.
        ///
        /// Context: Cannot retrieve user's data from session. Generic connection error
        /// </remarks>
        public static string Popups_sceneGenericPopup_line_SomethWentWrongField {
            get { return "Popups_sceneGenericPopup_line_SomethWentWrong"; }
        }

        public static string Popups_sceneGenericPopup_line_SomethWentWrong {
			get { return TranslateString(Popups_sceneGenericPopup_line_SomethWentWrongField); }
        }

        /// <summary>
        /// {0} wins have been added to your balance.
        /// </summary>		
        /// <remarks>
        /// English translation: {0} wins have been added to your balance.
        ///
        /// Context: Generic popup, second line
        /// </remarks>
        public static string Popups_sceneGenericPopup_secondLine_WinsAddedField {
            get { return "Popups_sceneGenericPopup_secondLine_WinsAdded"; }
        }

        public static string Popups_sceneGenericPopup_secondLine_WinsAdded {
			get { return TranslateString(Popups_sceneGenericPopup_secondLine_WinsAddedField); }
        }

        /// <summary>
        /// Free Spins Rescue
        /// </summary>		
        /// <remarks>
        /// English translation: Free Spins Rescue
        ///
        /// Context: FreeFallRescue, Rescue title
        /// </remarks>
        public static string Popups_sceneGenericPopup_title_FreeFallRescueField {
            get { return "Popups_sceneGenericPopup_title_FreeFallRescue"; }
        }

        public static string Popups_sceneGenericPopup_title_FreeFallRescue {
			get { return TranslateString(Popups_sceneGenericPopup_title_FreeFallRescueField); }
        }

        /// <summary>
        /// Free Spins Rescue
        /// </summary>		
        /// <remarks>
        /// English translation: Free Spins Rescue
        ///
        /// Context: FreeSpeenBonusRescue, Rescue title
        /// </remarks>
        public static string Popups_sceneGenericPopup_title_FreeSpeenBonusRescueField {
            get { return "Popups_sceneGenericPopup_title_FreeSpeenBonusRescue"; }
        }

        public static string Popups_sceneGenericPopup_title_FreeSpeenBonusRescue {
			get { return TranslateString(Popups_sceneGenericPopup_title_FreeSpeenBonusRescueField); }
        }

        /// <summary>
        /// Free Spins Rescue
        /// </summary>		
        /// <remarks>
        /// English translation: Free Spins Rescue
        ///
        /// Context: FreeSpeenRescue, Rescue title
        /// </remarks>
        public static string Popups_sceneGenericPopup_title_FreeSpeenRescueField {
            get { return "Popups_sceneGenericPopup_title_FreeSpeenRescue"; }
        }

        public static string Popups_sceneGenericPopup_title_FreeSpeenRescue {
			get { return TranslateString(Popups_sceneGenericPopup_title_FreeSpeenRescueField); }
        }

        /// <summary>
        /// {0} Multiplier!
        /// </summary>		
        /// <remarks>
        /// English translation: {0} Multiplier!
        ///
        /// Context: Level Up Popup
        /// </remarks>
        public static string Popups_sceneLevelUpPopup_MultiplierFormatField {
            get { return "Popups_sceneLevelUpPopup_MultiplierFormat"; }
        }

        public static string Popups_sceneLevelUpPopup_MultiplierFormat {
			get { return TranslateString(Popups_sceneLevelUpPopup_MultiplierFormatField); }
        }

        /// <summary>
        /// before expiration
        /// </summary>		
        /// <remarks>
        /// English translation: before expiration
        ///
        /// Context: Lotto promotion text (Bottom part, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_BottomField {
            get { return "Popups_sceneLottoPromo_Text_Bottom"; }
        }

        public static string Popups_sceneLottoPromo_Text_Bottom {
			get { return TranslateString(Popups_sceneLottoPromo_Text_BottomField); }
        }

        /// <summary>
        /// before expiration
        /// </summary>		
        /// <remarks>
        /// English translation: before expiration
        ///
        /// Context: Lotto promotion text (Bottom part, variant 2, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_Bottom_ExtraField {
            get { return "Popups_sceneLottoPromo_Text_Bottom_Extra"; }
        }

        public static string Popups_sceneLottoPromo_Text_Bottom_Extra {
			get { return TranslateString(Popups_sceneLottoPromo_Text_Bottom_ExtraField); }
        }

        /// <summary>
        /// Congrats! You won the bonus!
        /// </summary>		
        /// <remarks>
        /// English translation: Congrats! You won the bonus!
        ///
        /// Context: Lotto promotion text (Congrats block, from this:
        /// Congrats! You won the bonus!
        /// Claim Before {released value + released suffix} Days.
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_CongratsField {
            get { return "Popups_sceneLottoPromo_Text_Congrats"; }
        }

        public static string Popups_sceneLottoPromo_Text_Congrats {
			get { return TranslateString(Popups_sceneLottoPromo_Text_CongratsField); }
        }

        /// <summary>
        /// To Go
        /// </summary>		
        /// <remarks>
        /// English translation: To Go
        ///
        /// Context: Lotto promotion text (middle part, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_DayToGoForField {
            get { return "Popups_sceneLottoPromo_Text_DayToGoFor"; }
        }

        public static string Popups_sceneLottoPromo_Text_DayToGoFor {
			get { return TranslateString(Popups_sceneLottoPromo_Text_DayToGoForField); }
        }

        /// <summary>
        /// Day(s)
        /// </summary>		
        /// <remarks>
        /// English translation: Day(s)
        ///
        /// Context: Lotto promotion text (day subcaption, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_MainField {
            get { return "Popups_sceneLottoPromo_Text_Main"; }
        }

        public static string Popups_sceneLottoPromo_Text_Main {
			get { return TranslateString(Popups_sceneLottoPromo_Text_MainField); }
        }

        /// <summary>
        /// Day(s)
        /// </summary>		
        /// <remarks>
        /// English translation: Day(s)
        ///
        /// Context: Lotto promotion text (day subcaption variant 2, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_Main_ExtraField {
            get { return "Popups_sceneLottoPromo_Text_Main_Extra"; }
        }

        public static string Popups_sceneLottoPromo_Text_Main_Extra {
			get { return TranslateString(Popups_sceneLottoPromo_Text_Main_ExtraField); }
        }

        /// <summary>
        /// Day
        /// </summary>		
        /// <remarks>
        /// English translation: Day
        ///
        /// Context: Lotto promotion text (day subcaption, from this:
        /// {released value + released suffix} 
        /// Day(s)(this value + this suffix)
        /// To Go
        /// for a SloHighRoller jackpot
        /// before expiration
        /// </remarks>
        public static string Popups_sceneLottoPromo_Text_Main_dayField {
            get { return "Popups_sceneLottoPromo_Text_Main_day"; }
        }

        public static string Popups_sceneLottoPromo_Text_Main_day {
			get { return TranslateString(Popups_sceneLottoPromo_Text_Main_dayField); }
        }

        /// <summary>
        /// Please update to play.
        /// </summary>		
        /// <remarks>
        /// English translation: Please update to play.
        ///
        /// Context: Mandatory download popup main line
        /// </remarks>
        public static string Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlayField {
            get { return "Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlay"; }
        }

        public static string Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlay {
			get { return TranslateString(Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlayField); }
        }

        /// <summary>
        /// OOPS! You don't have enough
        /// </summary>		
        /// <remarks>
        /// English translation: OOPS! You don't have enough
        ///
        /// Context: Spin not enough coins popup, title row 1
        /// </remarks>
        public static string Popups_sceneNotEnoughCoinsPopup__title1Txt_YouDontHaveEnoughField {
            get { return "Popups_sceneNotEnoughCoinsPopup__title1Txt_YouDontHaveEnough"; }
        }

        public static string Popups_sceneNotEnoughCoinsPopup__title1Txt_YouDontHaveEnough {
			get { return TranslateString(Popups_sceneNotEnoughCoinsPopup__title1Txt_YouDontHaveEnoughField); }
        }

        /// <summary>
        /// Coins for this Bet.
        /// </summary>		
        /// <remarks>
        /// English translation: Coins for this Bet.
        ///
        /// Context: Spin not enough coins popup, title row 2
        /// </remarks>
        public static string Popups_sceneNotEnoughCoinsPopup__title2Txt_CoinsForThisBetField {
            get { return "Popups_sceneNotEnoughCoinsPopup__title2Txt_CoinsForThisBet"; }
        }

        public static string Popups_sceneNotEnoughCoinsPopup__title2Txt_CoinsForThisBet {
			get { return TranslateString(Popups_sceneNotEnoughCoinsPopup__title2Txt_CoinsForThisBetField); }
        }

        /// <summary>
        /// Buy Coins
        /// </summary>		
        /// <remarks>
        /// English translation: Buy Coins
        ///
        /// Context: Sold out bonus popup, btn name btnName
        /// </remarks>
        public static string Popups_sceneOutOfCoinsPopup_btnName_BuyCoinsField {
            get { return "Popups_sceneOutOfCoinsPopup_btnName_BuyCoins"; }
        }

        public static string Popups_sceneOutOfCoinsPopup_btnName_BuyCoins {
			get { return TranslateString(Popups_sceneOutOfCoinsPopup_btnName_BuyCoinsField); }
        }

        /// <summary>
        /// You are out of Coins!
        /// </summary>		
        /// <remarks>
        /// English translation: You are out of Coins!
        ///
        /// Context: Sold out bonus popup, title text titleTxt
        /// </remarks>
        public static string Popups_sceneOutOfCoinsPopup_titleTxt_YouAreOutOfCoinsField {
            get { return "Popups_sceneOutOfCoinsPopup_titleTxt_YouAreOutOfCoins"; }
        }

        public static string Popups_sceneOutOfCoinsPopup_titleTxt_YouAreOutOfCoins {
			get { return TranslateString(Popups_sceneOutOfCoinsPopup_titleTxt_YouAreOutOfCoinsField); }
        }

        /// <summary>
        /// Transaction
        /// </summary>		
        /// <remarks>
        /// English translation: Transaction
        ///
        /// Context: Purchase failed popup, title text first line
        /// </remarks>
        public static string Popups_scenePaymentResultPopup_line1_TransactionField {
            get { return "Popups_scenePaymentResultPopup_line1_Transaction"; }
        }

        public static string Popups_scenePaymentResultPopup_line1_Transaction {
			get { return TranslateString(Popups_scenePaymentResultPopup_line1_TransactionField); }
        }

        /// <summary>
        /// Failed
        /// </summary>		
        /// <remarks>
        /// English translation: Failed
        ///
        /// Context: Purchase failed popup, title text second line
        /// </remarks>
        public static string Popups_scenePaymentResultPopup_line2_FailedField {
            get { return "Popups_scenePaymentResultPopup_line2_Failed"; }
        }

        public static string Popups_scenePaymentResultPopup_line2_Failed {
			get { return TranslateString(Popups_scenePaymentResultPopup_line2_FailedField); }
        }

        /// <summary>
        /// $0.99
        /// </summary>		
        /// <remarks>
        /// English translation: $0.99
        ///
        /// Context: Piggy popup with only one state (no spins), "claim" button text, {0} - money amount
        /// </remarks>
        public static string Popups_scenePiggyMoneyBox_PriceFormatField {
            get { return "Popups_scenePiggyMoneyBox_PriceFormat"; }
        }

        public static string Popups_scenePiggyMoneyBox_PriceFormat {
			get { return TranslateString(Popups_scenePiggyMoneyBox_PriceFormatField); }
        }

        /// <summary>
        /// 50 Gems
        /// </summary>		
        /// <remarks>
        /// English translation: 50 Gems
        ///
        /// Context: Piggy popup with only one state (no spins), "claim" button text, {0} - money amount
        /// </remarks>
        public static string Popups_scenePiggyMoneyBox_PriceFormat_forGemsField {
            get { return "Popups_scenePiggyMoneyBox_PriceFormat_forGems"; }
        }

        public static string Popups_scenePiggyMoneyBox_PriceFormat_forGems {
			get { return TranslateString(Popups_scenePiggyMoneyBox_PriceFormat_forGemsField); }
        }

        /// <summary>
        /// Save Your Balance, Level and Other Game Data </font>
        /// </summary>		
        /// <remarks>
        /// English translation: Save Your Balance, Level and Other Game Data </font>
        ///
        /// Context: Registration popup, first line
        /// </remarks>
        public static string Popups_sceneRegistrationInfoPopup_line1Txt_SaveYourBalanceLevelField {
            get { return "Popups_sceneRegistrationInfoPopup_line1Txt_SaveYourBalanceLevel"; }
        }

        public static string Popups_sceneRegistrationInfoPopup_line1Txt_SaveYourBalanceLevel {
			get { return TranslateString(Popups_sceneRegistrationInfoPopup_line1Txt_SaveYourBalanceLevelField); }
        }

        /// <summary>
        /// Collect Bonus Coins Together With Friends From Facebook
        /// </summary>		
        /// <remarks>
        /// English translation: Collect Bonus Coins Together With Friends From Facebook
        ///
        /// Context: Registration popup, fourth line
        /// </remarks>
        public static string Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsField {
            get { return "Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriends"; }
        }

        public static string Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriends {
			get { return TranslateString(Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsField); }
        }

        /// <summary>
        /// Collect Bonus Coins Together With Friends From Facebook
        /// </summary>		
        /// <remarks>
        /// English translation: Collect Bonus Coins Together With Friends From Facebook
        ///
        /// Context: Registration popup, fourth line
        /// </remarks>
        public static string Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsLucyField {
            get { return "Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsLucy"; }
        }

        public static string Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsLucy {
			get { return TranslateString(Popups_sceneRegistrationInfoPopup_line4Txt_CollectFriendsLucyField); }
        }

        /// <summary>
        /// Remove Game
        /// </summary>		
        /// <remarks>
        /// English translation: Remove Game
        ///
        /// Context: Title of Remove popup
        /// </remarks>
        public static string Popups_sceneRemoveGamePopup_titleTxt_RemoveGameField {
            get { return "Popups_sceneRemoveGamePopup_titleTxt_RemoveGame"; }
        }

        public static string Popups_sceneRemoveGamePopup_titleTxt_RemoveGame {
			get { return TranslateString(Popups_sceneRemoveGamePopup_titleTxt_RemoveGameField); }
        }

        /// <summary>
        /// Spin to:
        /// </summary>		
        /// <remarks>
        /// English translation: Spin to:
        ///
        /// Context: Special Respin Popup, header 0
        /// </remarks>
        public static string Popups_sceneSelectRespin_line_SpinToField {
            get { return "Popups_sceneSelectRespin_line_SpinTo"; }
        }

        public static string Popups_sceneSelectRespin_line_SpinTo {
			get { return TranslateString(Popups_sceneSelectRespin_line_SpinToField); }
        }

        /// <summary>
        /// Your win: 
        /// </summary>		
        /// <remarks>
        /// English translation: Your win: 
        ///
        /// Context: Special Respin Popup, header 1
        /// </remarks>
        public static string Popups_sceneSelectRespin_line_YourWinField {
            get { return "Popups_sceneSelectRespin_line_YourWin"; }
        }

        public static string Popups_sceneSelectRespin_line_YourWin {
			get { return TranslateString(Popups_sceneSelectRespin_line_YourWinField); }
        }

        /// <summary>
        /// Thanks
        /// </summary>		
        /// <remarks>
        /// English translation: Thanks
        ///
        /// Context: Title of the Tournamania Winner popup
        /// </remarks>
        public static string Popups_sceneTournamaniaWinnerPopup_ThanksField {
            get { return "Popups_sceneTournamaniaWinnerPopup_Thanks"; }
        }

        public static string Popups_sceneTournamaniaWinnerPopup_Thanks {
			get { return TranslateString(Popups_sceneTournamaniaWinnerPopup_ThanksField); }
        }

        /// <summary>
        /// Benefits
        /// </summary>		
        /// <remarks>
        /// English translation: Benefits
        ///
        /// Context: slot
        /// </remarks>
        public static string Popups_statusTxt_BenefitsField {
            get { return "Popups_statusTxt_Benefits"; }
        }

        public static string Popups_statusTxt_Benefits {
			get { return TranslateString(Popups_statusTxt_BenefitsField); }
        }

        /// <summary>
        /// Collect Gifts
        /// </summary>		
        /// <remarks>
        /// English translation: Collect Gifts
        ///
        /// Context: friend help popup
        /// </remarks>
        public static string Popups_tabName_CollectGiftsField {
            get { return "Popups_tabName_CollectGifts"; }
        }

        public static string Popups_tabName_CollectGifts {
			get { return TranslateString(Popups_tabName_CollectGiftsField); }
        }

        /// <summary>
        /// Slotocard Gifts
        /// </summary>		
        /// <remarks>
        /// English translation: Slotocard Gifts
        ///
        /// Context: friend help popup
        /// </remarks>
        public static string Popups_tabName_SlotocardGiftsField {
            get { return "Popups_tabName_SlotocardGifts"; }
        }

        public static string Popups_tabName_SlotocardGifts {
			get { return TranslateString(Popups_tabName_SlotocardGiftsField); }
        }

        /// <summary>
        /// Almost there!
        /// </summary>		
        /// <remarks>
        /// English translation: Almost there!
        ///
        /// Context: Boolean y/n question popup title (not to be too aggresive)
        /// </remarks>
        public static string Popups_title_AlmostThereEMarkField {
            get { return "Popups_title_AlmostThereEMark"; }
        }

        public static string Popups_title_AlmostThereEMark {
			get { return TranslateString(Popups_title_AlmostThereEMarkField); }
        }

        /// <summary>
        /// Attention
        /// </summary>		
        /// <remarks>
        /// English translation: Attention
        ///
        /// Context: user gets same gift from more than one friend
        /// </remarks>
        public static string Popups_title_AttentionField {
            get { return "Popups_title_Attention"; }
        }

        public static string Popups_title_Attention {
			get { return TranslateString(Popups_title_AttentionField); }
        }

        /// <summary>
        /// Awesome!
        /// </summary>		
        /// <remarks>
        /// English translation: Awesome!
        ///
        /// Context: Title of the Cash Winnnings popup
        /// </remarks>
        public static string Popups_title_AwesomeField {
            get { return "Popups_title_Awesome"; }
        }

        public static string Popups_title_Awesome {
			get { return TranslateString(Popups_title_AwesomeField); }
        }

        /// <summary>
        /// Balance Desync
        /// </summary>		
        /// <remarks>
        /// English translation: Balance Desync
        ///
        /// Context: Balance Desync Popup title
        /// </remarks>
        public static string Popups_title_BalanceDesyncField {
            get { return "Popups_title_BalanceDesync"; }
        }

        public static string Popups_title_BalanceDesync {
			get { return TranslateString(Popups_title_BalanceDesyncField); }
        }

        /// <summary>
        /// Download Error
        /// </summary>		
        /// <remarks>
        /// English translation: Download Error
        ///
        /// Context: Mandatory download popup tooltip
        /// </remarks>
        public static string Popups_title_DownloadErrorField {
            get { return "Popups_title_DownloadError"; }
        }

        public static string Popups_title_DownloadError {
			get { return TranslateString(Popups_title_DownloadErrorField); }
        }

        /// <summary>
        /// Eight...
        /// </summary>		
        /// <remarks>
        /// English translation: Eight...
        ///
        /// Context: Title of the pickem reveal
        /// </remarks>
        public static string Popups_title_EightField {
            get { return "Popups_title_Eight"; }
        }

        public static string Popups_title_Eight {
			get { return TranslateString(Popups_title_EightField); }
        }

        /// <summary>
        /// Experience Desync
        /// </summary>		
        /// <remarks>
        /// English translation: Experience Desync
        ///
        /// Context: Experience Desync Popup title
        /// </remarks>
        public static string Popups_title_ExperienceDesyncField {
            get { return "Popups_title_ExperienceDesync"; }
        }

        public static string Popups_title_ExperienceDesync {
			get { return TranslateString(Popups_title_ExperienceDesyncField); }
        }

        /// <summary>
        /// Five...
        /// </summary>		
        /// <remarks>
        /// English translation: Five...
        ///
        /// Context: Title of the pickem reveal
        /// </remarks>
        public static string Popups_title_FiveField {
            get { return "Popups_title_Five"; }
        }

        public static string Popups_title_Five {
			get { return TranslateString(Popups_title_FiveField); }
        }

        /// <summary>
        /// Great!
        /// </summary>		
        /// <remarks>
        /// English translation: Great!
        ///
        /// Context: Boolean y/n question popup title (not to be too aggresive and  match with "almost there")
        /// </remarks>
        public static string Popups_title_GreatEMarkField {
            get { return "Popups_title_GreatEMark"; }
        }

        public static string Popups_title_GreatEMark {
			get { return TranslateString(Popups_title_GreatEMarkField); }
        }

        /// <summary>
        /// Help yourf friends out with a gift!
        /// </summary>		
        /// <remarks>
        /// English translation: Help yourf friends out with a gift!
        ///
        /// Context: Friend help popup title
        /// </remarks>
        public static string Popups_title_HelpYourFirendsOutWithAGiftEMarkField {
            get { return "Popups_title_HelpYourFirendsOutWithAGiftEMark"; }
        }

        public static string Popups_title_HelpYourFirendsOutWithAGiftEMark {
			get { return TranslateString(Popups_title_HelpYourFirendsOutWithAGiftEMarkField); }
        }

        /// <summary>
        /// Hey there!
        /// </summary>		
        /// <remarks>
        /// English translation: Hey there!
        ///
        /// Context: Popup title, first opening of the store
        /// </remarks>
        public static string Popups_title_HeyThereField {
            get { return "Popups_title_HeyThere"; }
        }

        public static string Popups_title_HeyThere {
			get { return TranslateString(Popups_title_HeyThereField); }
        }

        /// <summary>
        /// Hi!
        /// </summary>		
        /// <remarks>
        /// English translation: Hi!
        ///
        /// Context: Registration popup title
        /// </remarks>
        public static string Popups_title_HiField {
            get { return "Popups_title_Hi"; }
        }

        public static string Popups_title_Hi {
			get { return TranslateString(Popups_title_HiField); }
        }

        /// <summary>
        /// Hi{0}!
        /// </summary>		
        /// <remarks>
        /// English translation: Hi{0}!
        ///
        /// Context: Registration popup title for LUCY new day popup
        /// </remarks>
        public static string Popups_title_Hi_NameTemplateField {
            get { return "Popups_title_Hi_NameTemplate"; }
        }

        public static string Popups_title_Hi_NameTemplate {
			get { return TranslateString(Popups_title_Hi_NameTemplateField); }
        }

        /// <summary>
        /// Invite your friends to play
        /// </summary>		
        /// <remarks>
        /// English translation: Invite your friends to play
        ///
        /// Context: Friend Help popup title
        /// </remarks>
        public static string Popups_title_InviteYourFriendsToPlayWithYouField {
            get { return "Popups_title_InviteYourFriendsToPlayWithYou"; }
        }

        public static string Popups_title_InviteYourFriendsToPlayWithYou {
			get { return TranslateString(Popups_title_InviteYourFriendsToPlayWithYouField); }
        }

        /// <summary>
        /// You've Got a New Gift
        /// </summary>		
        /// <remarks>
        /// English translation: You've Got a New Gift
        ///
        /// Context: Popup title
        /// </remarks>
        public static string Popups_title_NewGiftField {
            get { return "Popups_title_NewGift"; }
        }

        public static string Popups_title_NewGift {
			get { return TranslateString(Popups_title_NewGiftField); }
        }

        /// <summary>
        /// Nine...
        /// </summary>		
        /// <remarks>
        /// English translation: Nine...
        ///
        /// Context: Title of the pickem reveal
        /// </remarks>
        public static string Popups_title_NineField {
            get { return "Popups_title_Nine"; }
        }

        public static string Popups_title_Nine {
			get { return TranslateString(Popups_title_NineField); }
        }

        /// <summary>
        /// Not implemented
        /// </summary>		
        /// <remarks>
        /// English translation: Not implemented
        ///
        /// Context: Temporary popup title
        /// </remarks>
        public static string Popups_title_NotImplementedField {
            get { return "Popups_title_NotImplemented"; }
        }

        public static string Popups_title_NotImplemented {
			get { return TranslateString(Popups_title_NotImplementedField); }
        }

        /// <summary>
        /// Oops.
        /// </summary>		
        /// <remarks>
        /// English translation: Oops.
        ///
        /// Context: Title of popup, for when user buys too much
        /// </remarks>
        public static string Popups_title_OopsField {
            get { return "Popups_title_Oops"; }
        }

        public static string Popups_title_Oops {
			get { return TranslateString(Popups_title_OopsField); }
        }

        /// <summary>
        /// Oops!
        /// </summary>		
        /// <remarks>
        /// English translation: Oops!
        ///
        /// Context: Popup title to indicate something went wrong
        /// </remarks>
        public static string Popups_title_OopsEMarkField {
            get { return "Popups_title_OopsEMark"; }
        }

        public static string Popups_title_OopsEMark {
			get { return TranslateString(Popups_title_OopsEMarkField); }
        }

        /// <summary>
        /// Oops!
        /// </summary>		
        /// <remarks>
        /// English translation: Oops!
        ///
        /// Context: Popup title to indicate something went wrong (upper case)
        /// </remarks>
        public static string Popups_title_OopsEMark_upperField {
            get { return "Popups_title_OopsEMark_upper"; }
        }

        public static string Popups_title_OopsEMark_upper {
			get { return TranslateString(Popups_title_OopsEMark_upperField); }
        }

        /// <summary>
        /// Oops...
        /// </summary>		
        /// <remarks>
        /// English translation: Oops...
        ///
        /// Context: Title of popup, for when user buys too much
        /// </remarks>
        public static string Popups_title_OopsWithDotsField {
            get { return "Popups_title_OopsWithDots"; }
        }

        public static string Popups_title_OopsWithDots {
			get { return TranslateString(Popups_title_OopsWithDotsField); }
        }

        /// <summary>
        /// Oops!
        /// </summary>		
        /// <remarks>
        /// English translation: Oops!
        ///
        /// Context: Title of popup, for when user buys too much
        /// </remarks>
        public static string Popups_title_Oops_upperField {
            get { return "Popups_title_Oops_upper"; }
        }

        public static string Popups_title_Oops_upper {
			get { return TranslateString(Popups_title_Oops_upperField); }
        }

        /// <summary>
        /// Remove
        /// </summary>		
        /// <remarks>
        /// English translation: Remove
        ///
        /// Context: Title of Remove popup
        /// </remarks>
        public static string Popups_title_RemoveField {
            get { return "Popups_title_Remove"; }
        }

        public static string Popups_title_Remove {
			get { return TranslateString(Popups_title_RemoveField); }
        }

        /// <summary>
        /// Send your gifts back?
        /// </summary>		
        /// <remarks>
        /// English translation: Send your gifts back?
        ///
        /// Context: Friend help popup title
        /// </remarks>
        public static string Popups_title_SendGiftsBackField {
            get { return "Popups_title_SendGiftsBack"; }
        }

        public static string Popups_title_SendGiftsBack {
			get { return TranslateString(Popups_title_SendGiftsBackField); }
        }

        /// <summary>
        /// Seven...
        /// </summary>		
        /// <remarks>
        /// English translation: Seven...
        ///
        /// Context: Title of the pickem reveal
        /// </remarks>
        public static string Popups_title_SevenField {
            get { return "Popups_title_Seven"; }
        }

        public static string Popups_title_Seven {
			get { return TranslateString(Popups_title_SevenField); }
        }

        /// <summary>
        /// Share your luck!
        /// </summary>		
        /// <remarks>
        /// English translation: Share your luck!
        ///
        /// Context: Boolean y/n question popup title
        /// </remarks>
        public static string Popups_title_ShareYourLuckField {
            get { return "Popups_title_ShareYourLuck"; }
        }

        public static string Popups_title_ShareYourLuck {
			get { return TranslateString(Popups_title_ShareYourLuckField); }
        }

        /// <summary>
        /// Six...
        /// </summary>		
        /// <remarks>
        /// English translation: Six...
        ///
        /// Context: Title of the pickem reveal
        /// </remarks>
        public static string Popups_title_SixField {
            get { return "Popups_title_Six"; }
        }

        public static string Popups_title_Six {
			get { return TranslateString(Popups_title_SixField); }
        }
    }
}
