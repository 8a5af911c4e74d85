/*
 * Turns fixed string keys into translated text for popups, buttons and labels, using pairs of
 * static read-only properties. In each pair, the property whose name ends in Field returns the key
 * as a literal. Its partner has the same name without that suffix; it passes the key to
 * TranslateString and returns whatever comes back. The getters hold no fields, so nothing is
 * stored between calls, and every read of a translated property makes a new TranslateString call.
 * Each key literal equals its property name with the Field suffix removed, and the pairs stand in
 * ordinal order of their keys.
 */
namespace BRITEVEX.TextResources
{
	public static partial class AppResources
	{
		/// <summary>
		/// Returns the raw key, here "Plus_X", which is the property name with Field dropped.
		/// Callers that need the key itself rather than its translation read this getter. C#
		/// interns string literals, so repeated reads give the same string instance.
		/// </summary>
		public static string Plus_XField {get { return "Plus_X"; } }

		/// <summary>
		/// Gets its result by reading Plus_XField and passing "Plus_X" to TranslateString. No value
		/// is cached, so two reads make two calls, and the results differ if TranslateString
		/// returns something different between them.
		/// </summary>
		public static string Plus_X { get { return TranslateString(Plus_XField);  } }

		/// <summary>
		/// These are get-only properties with no setter, so no caller can replace a key at run time
		/// through this class.
		/// </summary>
		public static string Plus_X_PercentsField {get { return "Plus_X_Percents"; } }

		/// <summary>
		/// Returns the translation exactly as TranslateString gives it. Any placeholder the text
		/// may hold is not filled here and is left to the caller.
		/// </summary>
		public static string Plus_X_Percents { get { return TranslateString(Plus_X_PercentsField);  } }

		/// <summary>
		/// Stands before the Popup_ keys because the ordering is ordinal: 'D' (0x44) sorts below
		/// '_' (0x5F), so "PopupDownloadRequiredLabel" precedes "Popup_AccountMerge_...".
		/// </summary>
		public static string PopupDownloadRequiredLabelField {get { return "PopupDownloadRequiredLabel"; } }

		public static string PopupDownloadRequiredLabel { get { return TranslateString(PopupDownloadRequiredLabelField);  } }

		/// <summary>
		/// The literal is the only link between this property and its text. Editing it changes the
		/// key TranslateString receives, while every caller that uses the property name still
		/// compiles unchanged.
		/// </summary>
		public static string Popup_AccountMerge_Oops_Er_Already_Merged_With_AnotherField {get { return "Popup_AccountMerge_Oops_Er_Already_Merged_With_Another"; } }

		/// <summary>
		/// Reads the key through the Field getter instead of repeating the literal, so the two
		/// members of a pair cannot drift apart unless the Field getter itself is edited.
		/// </summary>
		public static string Popup_AccountMerge_Oops_Er_Already_Merged_With_Another { get { return TranslateString(Popup_AccountMerge_Oops_Er_Already_Merged_With_AnotherField);  } }

		public static string Popup_AccountMerge_Oops_Fb_Already_Merged_With_AnotherField {get { return "Popup_AccountMerge_Oops_Fb_Already_Merged_With_Another"; } }

		public static string Popup_AccountMerge_Oops_Fb_Already_Merged_With_Another { get { return TranslateString(Popup_AccountMerge_Oops_Fb_Already_Merged_With_AnotherField);  } }

		/// <summary>
		/// Differs from the key two entries above only in its last word. The two are separate keys
		/// and separate TranslateString calls, so changing one leaves the other untouched.
		/// </summary>
		public static string Popup_AccountMerge_Oops_Fb_Already_Merged_With_ThisField {get { return "Popup_AccountMerge_Oops_Fb_Already_Merged_With_This"; } }

		public static string Popup_AccountMerge_Oops_Fb_Already_Merged_With_This { get { return TranslateString(Popup_AccountMerge_Oops_Fb_Already_Merged_With_ThisField);  } }

		public static string Popup_AccountMerge_Oops_LimitField {get { return "Popup_AccountMerge_Oops_Limit"; } }

		public static string Popup_AccountMerge_Oops_Limit { get { return TranslateString(Popup_AccountMerge_Oops_LimitField);  } }

		/// <summary>
		/// Ordinal order places the capitalised keys in this group (LooksLikeWeHad,
		/// TechnicalProblem, WeAreExperiencing) ahead of the lowercase button_ and title_ ones.
		/// 'L', 'T' and 'W' all sort below 'b' and 't'.
		/// </summary>
		public static string Popup_DrinksOnUs_LooksLikeWeHadField {get { return "Popup_DrinksOnUs_LooksLikeWeHad"; } }

		public static string Popup_DrinksOnUs_LooksLikeWeHad { get { return TranslateString(Popup_DrinksOnUs_LooksLikeWeHadField);  } }

		public static string Popup_DrinksOnUs_TechnicalProblemField {get { return "Popup_DrinksOnUs_TechnicalProblem"; } }

		public static string Popup_DrinksOnUs_TechnicalProblem { get { return TranslateString(Popup_DrinksOnUs_TechnicalProblemField);  } }

		public static string Popup_DrinksOnUs_WeAreExperiencingField {get { return "Popup_DrinksOnUs_WeAreExperiencing"; } }

		public static string Popup_DrinksOnUs_WeAreExperiencing { get { return TranslateString(Popup_DrinksOnUs_WeAreExperiencingField);  } }

		public static string Popup_DrinksOnUs_button_ClaimNowField {get { return "Popup_DrinksOnUs_button_ClaimNow"; } }

		public static string Popup_DrinksOnUs_button_ClaimNow { get { return TranslateString(Popup_DrinksOnUs_button_ClaimNowField);  } }

		public static string Popup_DrinksOnUs_button_CollectAndPlayField {get { return "Popup_DrinksOnUs_button_CollectAndPlay"; } }

		public static string Popup_DrinksOnUs_button_CollectAndPlay { get { return TranslateString(Popup_DrinksOnUs_button_CollectAndPlayField);  } }

		public static string Popup_DrinksOnUs_title_SorryForTheInconField {get { return "Popup_DrinksOnUs_title_SorryForTheIncon"; } }

		public static string Popup_DrinksOnUs_title_SorryForTheIncon { get { return TranslateString(Popup_DrinksOnUs_title_SorryForTheInconField);  } }

		public static string Popup_OnFacebookLoginExceptionField {get { return "Popup_OnFacebookLoginException"; } }

		public static string Popup_OnFacebookLoginException { get { return TranslateString(Popup_OnFacebookLoginExceptionField);  } }

		/// <summary>
		/// The _Button suffix makes a separate key. The button caption is fetched by its own
		/// TranslateString call, and nothing here ties it to the message text above.
		/// </summary>
		public static string Popup_OnFacebookLoginException_ButtonField {get { return "Popup_OnFacebookLoginException_Button"; } }

		public static string Popup_OnFacebookLoginException_Button { get { return TranslateString(Popup_OnFacebookLoginException_ButtonField);  } }

		public static string Popup_OnFacebookLoginPossibleField {get { return "Popup_OnFacebookLoginPossible"; } }

		public static string Popup_OnFacebookLoginPossible { get { return TranslateString(Popup_OnFacebookLoginPossibleField);  } }

		public static string Popup_OnFacebookLoginPossible_ButtonField {get { return "Popup_OnFacebookLoginPossible_Button"; } }

		public static string Popup_OnFacebookLoginPossible_Button { get { return TranslateString(Popup_OnFacebookLoginPossible_ButtonField);  } }

		public static string Popup_OnOneConnectLoginExceptionField {get { return "Popup_OnOneConnectLoginException"; } }

		public static string Popup_OnOneConnectLoginException { get { return TranslateString(Popup_OnOneConnectLoginExceptionField);  } }

		public static string Popup_OnOneConnectLoginException_ButtonField {get { return "Popup_OnOneConnectLoginException_Button"; } }

		public static string Popup_OnOneConnectLoginException_Button { get { return TranslateString(Popup_OnOneConnectLoginException_ButtonField);  } }

		/// <summary>
		/// The line0, line1 and line2 keys are three independent lookups. The getters do not join
		/// them, so combining them is left to whoever reads them.
		/// </summary>
		public static string Popup_SessionsKiller_line0Field {get { return "Popup_SessionsKiller_line0"; } }

		public static string Popup_SessionsKiller_line0 { get { return TranslateString(Popup_SessionsKiller_line0Field);  } }

		public static string Popup_SessionsKiller_line1Field {get { return "Popup_SessionsKiller_line1"; } }

		public static string Popup_SessionsKiller_line1 { get { return TranslateString(Popup_SessionsKiller_line1Field);  } }

		public static string Popup_SessionsKiller_line2Field {get { return "Popup_SessionsKiller_line2"; } }

		public static string Popup_SessionsKiller_line2 { get { return TranslateString(Popup_SessionsKiller_line2Field);  } }

		/// <summary>
		/// The lowercase line_ keys follow the SessionsKiller_ keys because ordinal comparison puts
		/// 'S' (0x53) before 'l' (0x6C).
		/// </summary>
		public static string Popup_line_AddedToYourTRSocialAccountField {get { return "Popup_line_AddedToYourTRSocialAccount"; } }

		public static string Popup_line_AddedToYourTRSocialAccount { get { return TranslateString(Popup_line_AddedToYourTRSocialAccountField);  } }

		/// <summary>
		/// Properties take no arguments, so no number is passed in here. Any value the returned
		/// text needs must be inserted by the caller after the lookup.
		/// </summary>
		public static string Popup_line_ForDaysField {get { return "Popup_line_ForDays"; } }

		public static string Popup_line_ForDays { get { return TranslateString(Popup_line_ForDaysField);  } }

		public static string Popup_line_GiftedBackField {get { return "Popup_line_GiftedBack"; } }

		public static string Popup_line_GiftedBack { get { return TranslateString(Popup_line_GiftedBackField);  } }

		public static string Popup_line_MakeSomeSpaceField {get { return "Popup_line_MakeSomeSpace"; } }

		public static string Popup_line_MakeSomeSpace { get { return TranslateString(Popup_line_MakeSomeSpaceField);  } }

		public static string Popup_line_MysteryGiftDescriptionField {get { return "Popup_line_MysteryGiftDescription"; } }

		public static string Popup_line_MysteryGiftDescription { get { return TranslateString(Popup_line_MysteryGiftDescriptionField);  } }

		public static string Popup_line_OneSlotoCardsDescriptionField {get { return "Popup_line_OneSlotoCardsDescription"; } }

		public static string Popup_line_OneSlotoCardsDescription { get { return TranslateString(Popup_line_OneSlotoCardsDescriptionField);  } }

		public static string Popup_line_OneSlotoCardsMaxOutDescriptionField {get { return "Popup_line_OneSlotoCardsMaxOutDescription"; } }

		public static string Popup_line_OneSlotoCardsMaxOutDescription { get { return TranslateString(Popup_line_OneSlotoCardsMaxOutDescriptionField);  } }

		/// <summary>
		/// The Description, MaxOutDescription and NoDuplicatesDescription keys here, and their
		/// Two... counterparts below, are six separate keys. Choosing among them is done by
		/// callers, not by this class.
		/// </summary>
		public static string Popup_line_OneSlotoCardsNoDuplicatesDescriptionField {get { return "Popup_line_OneSlotoCardsNoDuplicatesDescription"; } }

		public static string Popup_line_OneSlotoCardsNoDuplicatesDescription { get { return TranslateString(Popup_line_OneSlotoCardsNoDuplicatesDescriptionField);  } }

		public static string Popup_line_RateUsField {get { return "Popup_line_RateUs"; } }

		public static string Popup_line_RateUs { get { return TranslateString(Popup_line_RateUsField);  } }

		public static string Popup_line_TwoSlotoCardsDescriptionField {get { return "Popup_line_TwoSlotoCardsDescription"; } }

		public static string Popup_line_TwoSlotoCardsDescription { get { return TranslateString(Popup_line_TwoSlotoCardsDescriptionField);  } }

		public static string Popup_line_TwoSlotoCardsMaxOutDescriptionField {get { return "Popup_line_TwoSlotoCardsMaxOutDescription"; } }

		public static string Popup_line_TwoSlotoCardsMaxOutDescription { get { return TranslateString(Popup_line_TwoSlotoCardsMaxOutDescriptionField);  } }

		public static string Popup_line_TwoSlotoCardsNoDuplicatesDescriptionField {get { return "Popup_line_TwoSlotoCardsNoDuplicatesDescription"; } }

		public static string Popup_line_TwoSlotoCardsNoDuplicatesDescription { get { return TranslateString(Popup_line_TwoSlotoCardsNoDuplicatesDescriptionField);  } }

		public static string Popup_line_YourBoosterPurchaseField {get { return "Popup_line_YourBoosterPurchase"; } }

		public static string Popup_line_YourBoosterPurchase { get { return TranslateString(Popup_line_YourBoosterPurchaseField);  } }

		/// <summary>
		/// The lowercase rewardFailed keys sort after line_ ('r' is above 'l'), so they sit last
		/// among the Popup_ keys. The Popups_ block follows because "Popup_" precedes "Popups": '_'
		/// (0x5F) is below 's' (0x73).
		/// </summary>
		public static string Popup_rewardFailed_textField {get { return "Popup_rewardFailed_text"; } }

		public static string Popup_rewardFailed_text { get { return TranslateString(Popup_rewardFailed_textField);  } }

		public static string Popup_rewardFailed_titleField {get { return "Popup_rewardFailed_title"; } }

		public static string Popup_rewardFailed_title { get { return TranslateString(Popup_rewardFailed_titleField);  } }

		public static string Popups_Cannot_Remove_GameField {get { return "Popups_Cannot_Remove_Game"; } }

		public static string Popups_Cannot_Remove_Game { get { return TranslateString(Popups_Cannot_Remove_GameField);  } }

		public static string Popups_CollectiblesDuplicates_ErrorField {get { return "Popups_CollectiblesDuplicates_Error"; } }

		public static string Popups_CollectiblesDuplicates_Error { get { return TranslateString(Popups_CollectiblesDuplicates_ErrorField);  } }

		public static string Popups_CollectiblesWildCard_ErrorField {get { return "Popups_CollectiblesWildCard_Error"; } }

		public static string Popups_CollectiblesWildCard_Error { get { return TranslateString(Popups_CollectiblesWildCard_ErrorField);  } }

		/// <summary>
		/// Title, line1 and line2 come back as three separate strings. Where each one is used is
		/// decided by the code that reads these properties.
		/// </summary>
		public static string Popups_FeatureMaintenance_line1Field {get { return "Popups_FeatureMaintenance_line1"; } }

		public static string Popups_FeatureMaintenance_line1 { get { return TranslateString(Popups_FeatureMaintenance_line1Field);  } }

		public static string Popups_FeatureMaintenance_line2Field {get { return "Popups_FeatureMaintenance_line2"; } }

		public static string Popups_FeatureMaintenance_line2 { get { return TranslateString(Popups_FeatureMaintenance_line2Field);  } }

		public static string Popups_FeatureMaintenance_titleField {get { return "Popups_FeatureMaintenance_title"; } }

		public static string Popups_FeatureMaintenance_title { get { return TranslateString(Popups_FeatureMaintenance_titleField);  } }

		/// <summary>
		/// The key itself ends with an underscore. Dropping Field from Popups_GCP_Invite_Field
		/// leaves "Popups_GCP_Invite_", and the translated property below carries the same trailing
		/// underscore.
		/// </summary>
		public static string Popups_GCP_Invite_Field {get { return "Popups_GCP_Invite_"; } }

		public static string Popups_GCP_Invite_ { get { return TranslateString(Popups_GCP_Invite_Field);  } }

		public static string Popups_GCP_to_get_more_coins_giftField {get { return "Popups_GCP_to_get_more_coins_gift"; } }

		public static string Popups_GCP_to_get_more_coins_gift { get { return TranslateString(Popups_GCP_to_get_more_coins_giftField);  } }

		/// <summary>
		/// The btnPlay, txtText0, txtText1 and txtTitle keys share the Popups_Game265_ prefix only
		/// by naming. Each getter stands alone, and no grouping or lookup by prefix happens here.
		/// </summary>
		public static string Popups_Game265_btnPlayField {get { return "Popups_Game265_btnPlay"; } }

		public static string Popups_Game265_btnPlay { get { return TranslateString(Popups_Game265_btnPlayField);  } }

		public static string Popups_Game265_txtText0Field {get { return "Popups_Game265_txtText0"; } }

		public static string Popups_Game265_txtText0 { get { return TranslateString(Popups_Game265_txtText0Field);  } }

		public static string Popups_Game265_txtText1Field {get { return "Popups_Game265_txtText1"; } }

		public static string Popups_Game265_txtText1 { get { return TranslateString(Popups_Game265_txtText1Field);  } }

		public static string Popups_Game265_txtTitleField {get { return "Popups_Game265_txtTitle"; } }

		public static string Popups_Game265_txtTitle { get { return TranslateString(Popups_Game265_txtTitleField);  } }

		/// <summary>
		/// Returned as TranslateString gives it. This getter performs no formatting, so if the text
		/// is used as a format pattern, the caller supplies the arguments.
		/// </summary>
		public static string Popups_GameInTitleFormatField {get { return "Popups_GameInTitleFormat"; } }

		public static string Popups_GameInTitleFormat { get { return TranslateString(Popups_GameInTitleFormatField);  } }

		/// <summary>
		/// Subtitle sorts above Title because 'S' (0x53) is below 'T' (0x54). The two are fetched
		/// separately, and neither getter reads the other.
		/// </summary>
		public static string Popups_GiftPopup_MigrationBonus_SubtitleField {get { return "Popups_GiftPopup_MigrationBonus_Subtitle"; } }

		public static string Popups_GiftPopup_MigrationBonus_Subtitle { get { return TranslateString(Popups_GiftPopup_MigrationBonus_SubtitleField);  } }

		public static string Popups_GiftPopup_MigrationBonus_TitleField {get { return "Popups_GiftPopup_MigrationBonus_Title"; } }

		public static string Popups_GiftPopup_MigrationBonus_Title { get { return TranslateString(Popups_GiftPopup_MigrationBonus_TitleField);  } }

		public static string Popups_GiftPopup_TrsTextField {get { return "Popups_GiftPopup_TrsText"; } }

		public static string Popups_GiftPopup_TrsText { get { return TranslateString(Popups_GiftPopup_TrsTextField);  } }

		/// <summary>
		/// Long keys are passed whole to TranslateString. Nothing here splits them at underscores
		/// or treats any part of the name as a path.
		/// </summary>
		public static string Popups_Gift_sceneFriendsGiftItem_collectAndGiftBackBtnBtnName_CollectGiftBackField {get { return "Popups_Gift_sceneFriendsGiftItem_collectAndGiftBackBtnBtnName_CollectGiftBack"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_collectAndGiftBackBtnBtnName_CollectGiftBack { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_collectAndGiftBackBtnBtnName_CollectGiftBackField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_collectBtnBtnName_CollectField {get { return "Popups_Gift_sceneFriendsGiftItem_collectBtnBtnName_Collect"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_collectBtnBtnName_Collect { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_collectBtnBtnName_CollectField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftBackBtnBtnName_GiftBack_labelField {get { return "Popups_Gift_sceneFriendsGiftItem_giftBackBtnBtnName_GiftBack_label"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftBackBtnBtnName_GiftBack_label { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_giftBackBtnBtnName_GiftBack_labelField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoinsField {get { return "Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoinsField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpinsField {get { return "Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpinsField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouGemsField {get { return "Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouGems"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouGems { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouGemsField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouMysteryGiftField {get { return "Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouMysteryGift"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouMysteryGift { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouMysteryGiftField);  } }

		public static string Popups_Gift_sceneFriendsGiftItem_nameText_LucyField {get { return "Popups_Gift_sceneFriendsGiftItem_nameText_Lucy"; } }

		public static string Popups_Gift_sceneFriendsGiftItem_nameText_Lucy { get { return TranslateString(Popups_Gift_sceneFriendsGiftItem_nameText_LucyField);  } }

		public static string Popups_Gift_sceneSendCollectGifts_sendGiftsBtnBtnName_SendGiftsField {get { return "Popups_Gift_sceneSendCollectGifts_sendGiftsBtnBtnName_SendGifts"; } }

		public static string Popups_Gift_sceneSendCollectGifts_sendGiftsBtnBtnName_SendGifts { get { return TranslateString(Popups_Gift_sceneSendCollectGifts_sendGiftsBtnBtnName_SendGiftsField);  } }

		/// <summary>
		/// The doubled underscore before levelText is part of the key and is passed exactly as
		/// written. The property name keeps the same two underscores, so the suffix rule still
		/// holds.
		/// </summary>
		public static string Popups_Gift_scene_Friends_Leader_Item__levelText_LevelField {get { return "Popups_Gift_scene_Friends_Leader_Item__levelText_Level"; } }

		public static string Popups_Gift_scene_Friends_Leader_Item__levelText_Level { get { return TranslateString(Popups_Gift_scene_Friends_Leader_Item__levelText_LevelField);  } }

		public static string Popups_PlayerProfileMaintenance_line1Field {get { return "Popups_PlayerProfileMaintenance_line1"; } }

		public static string Popups_PlayerProfileMaintenance_line1 { get { return TranslateString(Popups_PlayerProfileMaintenance_line1Field);  } }

		public static string Popups_PlayerProfileMaintenance_line2Field {get { return "Popups_PlayerProfileMaintenance_line2"; } }

		public static string Popups_PlayerProfileMaintenance_line2 { get { return TranslateString(Popups_PlayerProfileMaintenance_line2Field);  } }

		/// <summary>
		/// Sorts after line1 and line2 because 't' is above 'l' in ordinal order. The position of a
		/// pair in this class carries no display order.
		/// </summary>
		public static string Popups_PlayerProfileMaintenance_titleField {get { return "Popups_PlayerProfileMaintenance_title"; } }

		public static string Popups_PlayerProfileMaintenance_title { get { return TranslateString(Popups_PlayerProfileMaintenance_titleField);  } }

		/// <summary>
		/// Renaming a Field getter without its partner stops compilation, because the translated
		/// getter names it directly. Editing only the literal still compiles but sends a different
		/// key.
		/// </summary>
		public static string Popups_ProductIsNotAvalableField {get { return "Popups_ProductIsNotAvalable"; } }

		public static string Popups_ProductIsNotAvalable { get { return TranslateString(Popups_ProductIsNotAvalableField);  } }

		public static string Popups_Special_Bonus_PersonalVIPField {get { return "Popups_Special_Bonus_PersonalVIP"; } }

		public static string Popups_Special_Bonus_PersonalVIP { get { return TranslateString(Popups_Special_Bonus_PersonalVIPField);  } }

		public static string Popups_YouPurchaseCouldntBeCompletedField {get { return "Popups_YouPurchaseCouldntBeCompleted"; } }

		public static string Popups_YouPurchaseCouldntBeCompleted { get { return TranslateString(Popups_YouPurchaseCouldntBeCompletedField);  } }

		public static string Popups_YourPurchaseCostIsConfirmed_EnjoyField {get { return "Popups_YourPurchaseCostIsConfirmed_Enjoy"; } }

		public static string Popups_YourPurchaseCostIsConfirmed_Enjoy { get { return TranslateString(Popups_YourPurchaseCostIsConfirmed_EnjoyField);  } }

		/// <summary>
		/// The Popups_bntName_, Popups_bottomLine_ and Popups_btnName_ keys fall in this order
		/// because their second character after 'b' is 'n', 'o' and 't' in turn. All three follow
		/// the capitalised Popups_ keys above.
		/// </summary>
		public static string Popups_bntName_SendField {get { return "Popups_bntName_Send"; } }

		public static string Popups_bntName_Send { get { return TranslateString(Popups_bntName_SendField);  } }

		/// <summary>
		/// No error code value enters here. The getter returns only the translated text, and
		/// putting a code into it is left to the caller.
		/// </summary>
		public static string Popups_bottomLine_ErrorCodeField {get { return "Popups_bottomLine_ErrorCode"; } }

		public static string Popups_bottomLine_ErrorCode { get { return TranslateString(Popups_bottomLine_ErrorCodeField);  } }

		public static string Popups_btnName_BackToGameField {get { return "Popups_btnName_BackToGame"; } }

		public static string Popups_btnName_BackToGame { get { return TranslateString(Popups_btnName_BackToGameField);  } }

		public static string Popups_btnName_BackToLobbyField {get { return "Popups_btnName_BackToLobby"; } }

		public static string Popups_btnName_BackToLobby { get { return TranslateString(Popups_btnName_BackToLobbyField);  } }

		public static string Popups_btnName_BoomField {get { return "Popups_btnName_Boom"; } }

		public static string Popups_btnName_Boom { get { return TranslateString(Popups_btnName_BoomField);  } }

		public static string Popups_btnName_BuyField {get { return "Popups_btnName_Buy"; } }

		public static string Popups_btnName_Buy { get { return TranslateString(Popups_btnName_BuyField);  } }

		public static string Popups_btnName_BuyCoinsField {get { return "Popups_btnName_BuyCoins"; } }

		public static string Popups_btnName_BuyCoins { get { return TranslateString(Popups_btnName_BuyCoinsField);  } }

		public static string Popups_btnName_CollectField {get { return "Popups_btnName_Collect"; } }

		public static string Popups_btnName_Collect { get { return TranslateString(Popups_btnName_CollectField);  } }

		public static string Popups_btnName_CollectAndGiftBackField {get { return "Popups_btnName_CollectAndGiftBack"; } }

		public static string Popups_btnName_CollectAndGiftBack { get { return TranslateString(Popups_btnName_CollectAndGiftBackField);  } }

		/// <summary>
		/// A separate key from Popups_btnName_Collect, not a case change of its result; this getter
		/// does no capitalisation and only looks up its own key. It sorts after CollectAndGiftBack
		/// because 'A' (0x41) is below '_' (0x5F).
		/// </summary>
		public static string Popups_btnName_Collect_FirstLetterUpperField {get { return "Popups_btnName_Collect_FirstLetterUpper"; } }

		public static string Popups_btnName_Collect_FirstLetterUpper { get { return TranslateString(Popups_btnName_Collect_FirstLetterUpperField);  } }

		public static string Popups_btnName_ContactSupportField {get { return "Popups_btnName_ContactSupport"; } }

		public static string Popups_btnName_ContactSupport { get { return TranslateString(Popups_btnName_ContactSupportField);  } }

		public static string Popups_btnName_DoItNowField {get { return "Popups_btnName_DoItNow"; } }

		public static string Popups_btnName_DoItNow { get { return TranslateString(Popups_btnName_DoItNowField);  } }

		public static string Popups_btnName_DownloadField {get { return "Popups_btnName_Download"; } }

		public static string Popups_btnName_Download { get { return TranslateString(Popups_btnName_DownloadField);  } }

		public static string Popups_btnName_GetItNowField {get { return "Popups_btnName_GetItNow"; } }

		public static string Popups_btnName_GetItNow { get { return TranslateString(Popups_btnName_GetItNowField);  } }

		public static string Popups_btnName_GiftBackField {get { return "Popups_btnName_GiftBack"; } }

		public static string Popups_btnName_GiftBack { get { return TranslateString(Popups_btnName_GiftBackField);  } }

		public static string Popups_btnName_GoField {get { return "Popups_btnName_Go"; } }

		public static string Popups_btnName_Go { get { return TranslateString(Popups_btnName_GoField);  } }

		/// <summary>
		/// GoToLobby is its own key, apart from BackToLobby. The getters do not map one onto the
		/// other, and each returns only its own lookup.
		/// </summary>
		public static string Popups_btnName_GoToLobbyField {get { return "Popups_btnName_GoToLobby"; } }

		public static string Popups_btnName_GoToLobby { get { return TranslateString(Popups_btnName_GoToLobbyField);  } }

		public static string Popups_btnName_Happy_SpinningField {get { return "Popups_btnName_Happy_Spinning"; } }

		public static string Popups_btnName_Happy_Spinning { get { return TranslateString(Popups_btnName_Happy_SpinningField);  } }

		public static string Popups_btnName_HistoryField {get { return "Popups_btnName_History"; } }

		public static string Popups_btnName_History { get { return TranslateString(Popups_btnName_HistoryField);  } }

		public static string Popups_btnName_InviteFriendsField {get { return "Popups_btnName_InviteFriends"; } }

		public static string Popups_btnName_InviteFriends { get { return TranslateString(Popups_btnName_InviteFriendsField);  } }

		public static string Popups_btnName_KeepPlayingField {get { return "Popups_btnName_KeepPlaying"; } }

		public static string Popups_btnName_KeepPlaying { get { return TranslateString(Popups_btnName_KeepPlayingField);  } }

		public static string Popups_btnName_NextField {get { return "Popups_btnName_Next"; } }

		public static string Popups_btnName_Next { get { return TranslateString(Popups_btnName_NextField);  } }

		public static string Popups_btnName_NoField {get { return "Popups_btnName_No"; } }

		public static string Popups_btnName_No { get { return TranslateString(Popups_btnName_NoField);  } }

		public static string Popups_btnName_OkField {get { return "Popups_btnName_Ok"; } }

		public static string Popups_btnName_Ok { get { return TranslateString(Popups_btnName_OkField);  } }

		/// <summary>
		/// Ok and Okay are distinct keys with separate lookups. These getters have no fallback from
		/// one to the other.
		/// </summary>
		public static string Popups_btnName_OkayField {get { return "Popups_btnName_Okay"; } }

		public static string Popups_btnName_Okay { get { return TranslateString(Popups_btnName_OkayField);  } }

		public static string Popups_btnName_OpenAppStoreField {get { return "Popups_btnName_OpenAppStore"; } }

		public static string Popups_btnName_OpenAppStore { get { return TranslateString(Popups_btnName_OpenAppStoreField);  } }

		public static string Popups_btnName_OpenStoreField {get { return "Popups_btnName_OpenStore"; } }

		public static string Popups_btnName_OpenStore { get { return TranslateString(Popups_btnName_OpenStoreField);  } }

		public static string Popups_btnName_PlayItNowField {get { return "Popups_btnName_PlayItNow"; } }

		public static string Popups_btnName_PlayItNow { get { return TranslateString(Popups_btnName_PlayItNowField);  } }

		public static string Popups_btnName_PlayNowField {get { return "Popups_btnName_PlayNow"; } }

		public static string Popups_btnName_PlayNow { get { return TranslateString(Popups_btnName_PlayNowField);  } }

		/// <summary>
		/// Another independent key beside PlayNow and PlayItNow. The three getters share no code
		/// path other than the TranslateString call itself.
		/// </summary>
		public static string Popups_btnName_PlayNowEMarkField {get { return "Popups_btnName_PlayNowEMark"; } }

		public static string Popups_btnName_PlayNowEMark { get { return TranslateString(Popups_btnName_PlayNowEMarkField);  } }

		public static string Popups_btnName_RemoveGameField {get { return "Popups_btnName_RemoveGame"; } }

		public static string Popups_btnName_RemoveGame { get { return TranslateString(Popups_btnName_RemoveGameField);  } }

		public static string Popups_btnName_ResetField {get { return "Popups_btnName_Reset"; } }

		public static string Popups_btnName_Reset { get { return TranslateString(Popups_btnName_ResetField);  } }

		public static string Popups_btnName_RestartField {get { return "Popups_btnName_Restart"; } }

		public static string Popups_btnName_Restart { get { return TranslateString(Popups_btnName_RestartField);  } }

		public static string Popups_btnName_SelectCardField {get { return "Popups_btnName_SelectCard"; } }

		public static string Popups_btnName_SelectCard { get { return TranslateString(Popups_btnName_SelectCardField);  } }

		public static string Popups_btnName_SendLogField {get { return "Popups_btnName_SendLog"; } }

		public static string Popups_btnName_SendLog { get { return TranslateString(Popups_btnName_SendLogField);  } }

		/// <summary>
		/// Differs from the SendLog key by one trailing letter. Each getter sends only its own key,
		/// so the two texts can differ freely.
		/// </summary>
		public static string Popups_btnName_SendLogsField {get { return "Popups_btnName_SendLogs"; } }

		public static string Popups_btnName_SendLogs { get { return TranslateString(Popups_btnName_SendLogsField);  } }

		public static string Popups_btnName_ShareField {get { return "Popups_btnName_Share"; } }

		public static string Popups_btnName_Share { get { return TranslateString(Popups_btnName_ShareField);  } }

		/// <summary>
		/// Share, ShareFreeSpins and ShareIt are three keys with their own lookups. A change to one
		/// translation does not reach the others through this code.
		/// </summary>
		public static string Popups_btnName_ShareFreeSpinsField {get { return "Popups_btnName_ShareFreeSpins"; } }

		public static string Popups_btnName_ShareFreeSpins { get { return TranslateString(Popups_btnName_ShareFreeSpinsField);  } }

		public static string Popups_btnName_ShareItField {get { return "Popups_btnName_ShareIt"; } }

		public static string Popups_btnName_ShareIt { get { return TranslateString(Popups_btnName_ShareItField);  } }

		/// <summary>
		/// Returns the key "Popups_btnName_SpinNow" by the same rule as every Field getter: the
		/// property name with the Field suffix dropped.
		/// </summary>
		public static string Popups_btnName_SpinNowField {get { return "Popups_btnName_SpinNow"; } }
	}
}
