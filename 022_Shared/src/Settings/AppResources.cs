/*
 * Maps text keys to translated text through pairs of static read-only properties. In each pair,
 * the getter ending in Field returns the key as a string literal. Its partner reads that key back
 * through the Field getter, passes it to TranslateString and returns the result unchanged. No
 * value is cached or stored, so each read of a translated property calls TranslateString again.
 * Because the class is static and partial, callers reach these members as AppResources.Name
 * without creating an instance.
 */
namespace BRITEVEX.TextResources
{
	public static partial class AppResources
	{
		/// <summary>
		/// The literal equals this property's name minus the Field suffix, so the key here is
		/// "MegaBonus_BoostMe_For_Gems". The same naming holds for each pair below. To find the key
		/// behind a translated property, drop "Field" from its getter's name.
		/// </summary>
		public static string MegaBonus_BoostMe_For_GemsField
		{
			get
			{
				return "MegaBonus_BoostMe_For_Gems";
			}
		}

		/// <summary>
		/// Reads the key through MegaBonus_BoostMe_For_GemsField instead of writing the literal a
		/// second time, so the key text exists in one place. Editing that getter changes what this
		/// property looks up. The value TranslateString returns reaches the caller with no check or
		/// fallback applied here.
		/// </summary>
		public static string MegaBonus_BoostMe_For_Gems
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_BoostMe_For_GemsField);
			}
		}

		public static string MegaBonus_BoostMe_GetField
		{
			get
			{
				return "MegaBonus_BoostMe_Get";
			}
		}

		/// <summary>
		/// Each read makes a new TranslateString call with "MegaBonus_BoostMe_Get". A caller that
		/// reads this in a loop or on every frame repeats the lookup each time, because no result
		/// is kept between calls.
		/// </summary>
		public static string MegaBonus_BoostMe_Get
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_BoostMe_GetField);
			}
		}

		public static string MegaBonus_Boosted_MultiplierField
		{
			get
			{
				return "MegaBonus_Boosted_Multiplier";
			}
		}

		/// <summary>
		/// The translated text goes back exactly as TranslateString gives it. No format arguments
		/// are applied in this getter, so if the text carries a slot for a multiplier value, the
		/// caller must fill it in.
		/// </summary>
		public static string MegaBonus_Boosted_Multiplier
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_Boosted_MultiplierField);
			}
		}

		public static string MegaBonus_Boosted_ValueField
		{
			get
			{
				return "MegaBonus_Boosted_Value";
			}
		}

		public static string MegaBonus_Boosted_Value
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_Boosted_ValueField);
			}
		}

		/// <summary>
		/// This key is a get-only property rather than a const, so it cannot serve as a switch case
		/// label or an attribute argument. Code that needs a compile-time constant has to repeat
		/// the literal "MegaBonus_DoubleWedgePanel" and keep it in step with this getter.
		/// </summary>
		public static string MegaBonus_DoubleWedgePanelField
		{
			get
			{
				return "MegaBonus_DoubleWedgePanel";
			}
		}

		public static string MegaBonus_DoubleWedgePanel
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_DoubleWedgePanelField);
			}
		}

		public static string MegaBonus_Spin_With_PriceField
		{
			get
			{
				return "MegaBonus_Spin_With_Price";
			}
		}

		public static string MegaBonus_Spin_With_Price
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_Spin_With_PriceField);
			}
		}

		/// <summary>
		/// This key and the next differ only by "Is": "MegaBonus_WedgeBiggerPercents" against
		/// "MegaBonus_WedgeIsBiggerPercents". They are separate lookups. Pointing a translated
		/// property at the wrong Field getter would compile and quietly show the other text.
		/// </summary>
		public static string MegaBonus_WedgeBiggerPercentsField
		{
			get
			{
				return "MegaBonus_WedgeBiggerPercents";
			}
		}

		public static string MegaBonus_WedgeBiggerPercents
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_WedgeBiggerPercentsField);
			}
		}

		public static string MegaBonus_WedgeIsBiggerPercentsField
		{
			get
			{
				return "MegaBonus_WedgeIsBiggerPercents";
			}
		}

		public static string MegaBonus_WedgeIsBiggerPercents
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_WedgeIsBiggerPercentsField);
			}
		}

		/// <summary>
		/// The key keeps the lower-case segment "bonusTxt" exactly as written. The literal is what
		/// gets passed to TranslateString, so changing its case changes the key that is sent and
		/// may no longer match the stored text.
		/// </summary>
		public static string MegaBonus_bonusTxt_LikeBonusField
		{
			get
			{
				return "MegaBonus_bonusTxt_LikeBonus";
			}
		}

		public static string MegaBonus_bonusTxt_LikeBonus
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_bonusTxt_LikeBonusField);
			}
		}

		public static string MegaBonus_bonusTxt_LucyBonusField
		{
			get
			{
				return "MegaBonus_bonusTxt_LucyBonus";
			}
		}

		public static string MegaBonus_bonusTxt_LucyBonus
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_bonusTxt_LucyBonusField);
			}
		}

		/// <summary>
		/// One of the longest keys in the class. The key must match character for character, so
		/// this getter is the single place to edit if the stored text's key is renamed. The
		/// translated property below picks up the change through the Field reference.
		/// </summary>
		public static string MegaBonus_clarificationLucyBonusText_BonusForPlayingTodayField
		{
			get
			{
				return "MegaBonus_clarificationLucyBonusText_BonusForPlayingToday";
			}
		}

		public static string MegaBonus_clarificationLucyBonusText_BonusForPlayingToday
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_clarificationLucyBonusText_BonusForPlayingTodayField);
			}
		}

		public static string MegaBonus_fbTxt_ConnectToFacebookField
		{
			get
			{
				return "MegaBonus_fbTxt_ConnectToFacebook";
			}
		}

		public static string MegaBonus_fbTxt_ConnectToFacebook
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_fbTxt_ConnectToFacebookField);
			}
		}

		/// <summary>
		/// This key shares its opening segments with the key above and differs only by a trailing
		/// word. Each therefore needs its own Field getter and its own translated property, with no
		/// shared lookup between them.
		/// </summary>
		public static string MegaBonus_fbTxt_ConnectToFacebookLucyField
		{
			get
			{
				return "MegaBonus_fbTxt_ConnectToFacebookLucy";
			}
		}

		public static string MegaBonus_fbTxt_ConnectToFacebookLucy
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_fbTxt_ConnectToFacebookLucyField);
			}
		}

		public static string MegaBonus_label_GoldenSpinField
		{
			get
			{
				return "MegaBonus_label_GoldenSpin";
			}
		}

		public static string MegaBonus_label_GoldenSpin
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_label_GoldenSpinField);
			}
		}

		public static string MegaBonus_label_MegaBonusField
		{
			get
			{
				return "MegaBonus_label_MegaBonus";
			}
		}

		public static string MegaBonus_label_MegaBonus
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_label_MegaBonusField);
			}
		}

		public static string MegaBonus_line_BonusForPlayersField
		{
			get
			{
				return "MegaBonus_line_BonusForPlayers";
			}
		}

		public static string MegaBonus_line_BonusForPlayers
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_line_BonusForPlayersField);
			}
		}

		public static string MegaBonus_line_BothWhiteWedgesField
		{
			get
			{
				return "MegaBonus_line_BothWhiteWedges";
			}
		}

		public static string MegaBonus_line_BothWhiteWedges
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_line_BothWhiteWedgesField);
			}
		}

		public static string MegaBonus_line_ConnectToFacebookField
		{
			get
			{
				return "MegaBonus_line_ConnectToFacebook";
			}
		}

		public static string MegaBonus_line_ConnectToFacebook
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_line_ConnectToFacebookField);
			}
		}

		public static string MegaBonus_line_WhiteWedgeIsXAndAllField
		{
			get
			{
				return "MegaBonus_line_WhiteWedgeIsXAndAll";
			}
		}

		public static string MegaBonus_line_WhiteWedgeIsXAndAll
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_line_WhiteWedgeIsXAndAllField);
			}
		}

		/// <summary>
		/// The translated property for this key returns the text for
		/// "MegaBonus_spinAgainPriceText_ForCost". The lower-case form below is a different key,
		/// not a transformation of this one.
		/// </summary>
		public static string MegaBonus_spinAgainPriceText_ForCostField
		{
			get
			{
				return "MegaBonus_spinAgainPriceText_ForCost";
			}
		}

		public static string MegaBonus_spinAgainPriceText_ForCost
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_spinAgainPriceText_ForCostField);
			}
		}

		public static string MegaBonus_spinAgainPriceText_ForCostLowerCaseField
		{
			get
			{
				return "MegaBonus_spinAgainPriceText_ForCostLowerCase";
			}
		}

		/// <summary>
		/// No casing is applied in code. To get the lower-case wording, read this property; calling
		/// ToLower on the ForCost result would bypass the separately stored text for
		/// "MegaBonus_spinAgainPriceText_ForCostLowerCase".
		/// </summary>
		public static string MegaBonus_spinAgainPriceText_ForCostLowerCase
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_spinAgainPriceText_ForCostLowerCaseField);
			}
		}

		public static string MegaBonus_spinAgainTxt_LucyGivesEverySpinField
		{
			get
			{
				return "MegaBonus_spinAgainTxt_LucyGivesEverySpin";
			}
		}

		public static string MegaBonus_spinAgainTxt_LucyGivesEverySpin
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_spinAgainTxt_LucyGivesEverySpinField);
			}
		}

		public static string MegaBonus_spinAgainTxt_SpinAgainMegaBonusField
		{
			get
			{
				return "MegaBonus_spinAgainTxt_SpinAgainMegaBonus";
			}
		}

		public static string MegaBonus_spinAgainTxt_SpinAgainMegaBonus
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_spinAgainTxt_SpinAgainMegaBonusField);
			}
		}

		public static string MegaBonus_statusPointsTxt_StatusPointsField
		{
			get
			{
				return "MegaBonus_statusPointsTxt_StatusPoints";
			}
		}

		public static string MegaBonus_statusPointsTxt_StatusPoints
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_statusPointsTxt_StatusPointsField);
			}
		}

		/// <summary>
		/// Two status-point keys exist, this "trsTxt" one and the "statusPointsTxt" one above. They
		/// are looked up independently, so a text change made under one key does not carry over to
		/// the other.
		/// </summary>
		public static string MegaBonus_trsTxt_StatusPointsField
		{
			get
			{
				return "MegaBonus_trsTxt_StatusPoints";
			}
		}

		public static string MegaBonus_trsTxt_StatusPoints
		{
			get
			{
				return TranslateString(AppResources.MegaBonus_trsTxt_StatusPointsField);
			}
		}

		/// <summary>
		/// Sharing keys come in body and title pairs, here "MegaWinSharing" and
		/// "MegaWinSharingTitle". Each is fetched on its own, so a screen showing both the title
		/// and the body makes two TranslateString calls.
		/// </summary>
		public static string MegaWinSharingField
		{
			get
			{
				return "MegaWinSharing";
			}
		}

		public static string MegaWinSharing
		{
			get
			{
				return TranslateString(AppResources.MegaWinSharingField);
			}
		}

		public static string MegaWinSharingTitleField
		{
			get
			{
				return "MegaWinSharingTitle";
			}
		}

		public static string MegaWinSharingTitle
		{
			get
			{
				return TranslateString(AppResources.MegaWinSharingTitleField);
			}
		}

		public static string MightySilverDeluxe_RepeatWinAmountCoinGrabDialogueTemplateField
		{
			get
			{
				return "MightySilverDeluxe_RepeatWinAmountCoinGrabDialogueTemplate";
			}
		}

		/// <summary>
		/// The translated text is handed back untouched. The "Template" in the key name does not
		/// cause any substitution in this getter, so any win amount has to be inserted by the
		/// caller after reading it.
		/// </summary>
		public static string MightySilverDeluxe_RepeatWinAmountCoinGrabDialogueTemplate
		{
			get
			{
				return TranslateString(AppResources.MightySilverDeluxe_RepeatWinAmountCoinGrabDialogueTemplateField);
			}
		}

		public static string MightySilverback_RepeatWinAmountFreeSpinsDialogueTemplateField
		{
			get
			{
				return "MightySilverback_RepeatWinAmountFreeSpinsDialogueTemplate";
			}
		}

		public static string MightySilverback_RepeatWinAmountFreeSpinsDialogueTemplate
		{
			get
			{
				return TranslateString(AppResources.MightySilverback_RepeatWinAmountFreeSpinsDialogueTemplateField);
			}
		}

		public static string MinNumberOfField
		{
			get
			{
				return "MinNumberOf";
			}
		}

		/// <summary>
		/// The key "MinNumberOf" and the "MinNumberOfSmall" key below are distinct strings. Which
		/// one a caller reads decides which stored text appears, and this class gives no fallback
		/// from one to the other.
		/// </summary>
		public static string MinNumberOf
		{
			get
			{
				return TranslateString(AppResources.MinNumberOfField);
			}
		}

		public static string MinNumberOfSmallField
		{
			get
			{
				return "MinNumberOfSmall";
			}
		}

		public static string MinNumberOfSmall
		{
			get
			{
				return TranslateString(AppResources.MinNumberOfSmallField);
			}
		}

		public static string MiniBonusGameSharingField
		{
			get
			{
				return "MiniBonusGameSharing";
			}
		}

		public static string MiniBonusGameSharing
		{
			get
			{
				return TranslateString(AppResources.MiniBonusGameSharingField);
			}
		}

		public static string MiniBonusGameSharingTitleField
		{
			get
			{
				return "MiniBonusGameSharingTitle";
			}
		}

		public static string MiniBonusGameSharingTitle
		{
			get
			{
				return TranslateString(AppResources.MiniBonusGameSharingTitleField);
			}
		}

        public static string MiniGameAfterPurchaseSharingField
        {
            get
            {
                return "MiniGameAfterPurchaseSharing";
            }
        }

        /// <summary>
        /// Follows the same pattern as the other pairs. It reads "MiniGameAfterPurchaseSharing"
        /// through its Field getter and returns whatever TranslateString produces for it.
        /// </summary>
        public static string MiniGameAfterPurchaseSharing
        {
            get
            {
                return TranslateString(AppResources.MiniGameAfterPurchaseSharingField);
            }
        }

        public static string MiniGameAfterPurchaseSharingTitleField
        {
            get
            {
                return "MiniGameAfterPurchaseSharingTitle";
            }
        }

        public static string MiniGameAfterPurchaseSharingTitle
        {
            get
            {
                return TranslateString(AppResources.MiniGameAfterPurchaseSharingTitleField);
            }
        }

		public static string MiniGame_ErrorPopup_TextField
		{
			get
			{
				return "MiniGame_ErrorPopup_Text";
			}
		}

		public static string MiniGame_ErrorPopup_Text
		{
			get
			{
				return TranslateString(AppResources.MiniGame_ErrorPopup_TextField);
			}
		}

		/// <summary>
		/// Singular and plural forms use separate keys, "Minute" here and "Minutes" next. Nothing
		/// in this class inspects a count, so the calling code must decide which of the two
		/// properties to read.
		/// </summary>
		public static string MinuteField
		{
			get
			{
				return "Minute";
			}
		}

		public static string Minute
		{
			get
			{
				return TranslateString(AppResources.MinuteField);
			}
		}

		public static string MinutesField
		{
			get
			{
				return "Minutes";
			}
		}

		public static string Minutes
		{
			get
			{
				return TranslateString(AppResources.MinutesField);
			}
		}

		public static string MinutesTemplate_ShortenedField
		{
			get
			{
				return "MinutesTemplate_Shortened";
			}
		}

		/// <summary>
		/// Returns the text for "MinutesTemplate_Shortened" with no arguments applied. Any number
		/// meant for this text is supplied by the caller after the lookup.
		/// </summary>
		public static string MinutesTemplate_Shortened
		{
			get
			{
				return TranslateString(AppResources.MinutesTemplate_ShortenedField);
			}
		}

		public static string Molezilla_Social_BonusField
		{
			get
			{
				return "Molezilla_Social_Bonus";
			}
		}

		public static string Molezilla_Social_Bonus
		{
			get
			{
				return TranslateString(AppResources.Molezilla_Social_BonusField);
			}
		}

		public static string MultiplierField
		{
			get
			{
				return "Multiplier";
			}
		}

		public static string Multiplier
		{
			get
			{
				return TranslateString(AppResources.MultiplierField);
			}
		}

		/// <summary>
		/// "Multiplier" and "Multiplier_X" are two keys with two lookups. Reading Multiplier and
		/// appending characters in code would not use the separately stored Multiplier_X text.
		/// </summary>
		public static string Multiplier_XField
		{
			get
			{
				return "Multiplier_X";
			}
		}

		public static string Multiplier_X
		{
			get
			{
				return TranslateString(AppResources.Multiplier_XField);
			}
		}

		public static string MultiplySpecialBonusTooltipTextField
		{
			get
			{
				return "MultiplySpecialBonusTooltipText";
			}
		}

		public static string MultiplySpecialBonusTooltipText
		{
			get
			{
				return TranslateString(AppResources.MultiplySpecialBonusTooltipTextField);
			}
		}

		/// <summary>
		/// The duration texts use four keys: day and hour, each in singular and plural form. A
		/// caller showing a duration picks one of the four translated properties itself, because no
		/// count or unit logic lives here.
		/// </summary>
		public static string MyDailyTreat_Booster_duration_day_singularField
		{
			get
			{
				return "MyDailyTreat_Booster_duration_day_singular";
			}
		}

		public static string MyDailyTreat_Booster_duration_day_singular
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_Booster_duration_day_singularField);
			}
		}

		public static string MyDailyTreat_Booster_duration_days_pluralField
		{
			get
			{
				return "MyDailyTreat_Booster_duration_days_plural";
			}
		}

		public static string MyDailyTreat_Booster_duration_days_plural
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_Booster_duration_days_pluralField);
			}
		}

		public static string MyDailyTreat_Booster_duration_hour_singularField
		{
			get
			{
				return "MyDailyTreat_Booster_duration_hour_singular";
			}
		}

		public static string MyDailyTreat_Booster_duration_hour_singular
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_Booster_duration_hour_singularField);
			}
		}

		public static string MyDailyTreat_Booster_duration_hours_pluralField
		{
			get
			{
				return "MyDailyTreat_Booster_duration_hours_plural";
			}
		}

		public static string MyDailyTreat_Booster_duration_hours_plural
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_Booster_duration_hours_pluralField);
			}
		}

		/// <summary>
		/// Reading MyDailyTreat_DashPoints_amount passes "MyDailyTreat_DashPoints_amount" to
		/// TranslateString. Any amount the text refers to is not supplied here.
		/// </summary>
		public static string MyDailyTreat_DashPoints_amountField
		{
			get
			{
				return "MyDailyTreat_DashPoints_amount";
			}
		}

		public static string MyDailyTreat_DashPoints_amount
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_DashPoints_amountField);
			}
		}

		public static string MyDailyTreat_SlotoClubPoints_amountField
		{
			get
			{
				return "MyDailyTreat_SlotoClubPoints_amount";
			}
		}

		public static string MyDailyTreat_SlotoClubPoints_amount
		{
			get
			{
				return TranslateString(AppResources.MyDailyTreat_SlotoClubPoints_amountField);
			}
		}

		public static string MysteryGiftSharingField
		{
			get
			{
				return "MysteryGiftSharing";
			}
		}

		public static string MysteryGiftSharing
		{
			get
			{
				return TranslateString(AppResources.MysteryGiftSharingField);
			}
		}

		public static string MysteryGiftSharingTitleField
		{
			get
			{
				return "MysteryGiftSharingTitle";
			}
		}

		public static string MysteryGiftSharingTitle
		{
			get
			{
				return TranslateString(AppResources.MysteryGiftSharingTitleField);
			}
		}

		/// <summary>
		/// Keys under this heading begin with "MysteryGift", while the three keys further down
		/// begin with "Mystery_Gift". Both prefixes are in use, so searching for either spelling
		/// alone misses part of the set.
		/// </summary>
		public static string MysteryGift_BeingUpgradedField
		{
			get
			{
				return "MysteryGift_BeingUpgraded";
			}
		}

		public static string MysteryGift_BeingUpgraded
		{
			get
			{
				return TranslateString(AppResources.MysteryGift_BeingUpgradedField);
			}
		}

		public static string MysteryGift_Daily_LimitField
		{
			get
			{
				return "MysteryGift_Daily_Limit";
			}
		}

		public static string MysteryGift_Daily_Limit
		{
			get
			{
				return TranslateString(AppResources.MysteryGift_Daily_LimitField);
			}
		}

		public static string MysteryGift_Promotion_MultiplierField
		{
			get
			{
				return "MysteryGift_Promotion_Multiplier";
			}
		}

		public static string MysteryGift_Promotion_Multiplier
		{
			get
			{
				return TranslateString(AppResources.MysteryGift_Promotion_MultiplierField);
			}
		}

		public static string MysteryGift_Promotion_WorthField
		{
			get
			{
				return "MysteryGift_Promotion_Worth";
			}
		}

		public static string MysteryGift_Promotion_Worth
		{
			get
			{
				return TranslateString(AppResources.MysteryGift_Promotion_WorthField);
			}
		}

		public static string MysteryGiftsSentField
		{
			get
			{
				return "MysteryGiftsSent";
			}
		}

		public static string MysteryGiftsSent
		{
			get
			{
				return TranslateString(AppResources.MysteryGiftsSentField);
			}
		}

		public static string MysteryGifts_PerDay_LimitMessageField
		{
			get
			{
				return "MysteryGifts_PerDay_LimitMessage";
			}
		}

		public static string MysteryGifts_PerDay_LimitMessage
		{
			get
			{
				return TranslateString(AppResources.MysteryGifts_PerDay_LimitMessageField);
			}
		}

		/// <summary>
		/// The underscore prefix "Mystery_Gift" is part of the key itself. Renaming it to match the
		/// other gift keys would change the string sent to TranslateString.
		/// </summary>
		public static string Mystery_Gift_FeatureNameField
		{
			get
			{
				return "Mystery_Gift_FeatureName";
			}
		}

		public static string Mystery_Gift_FeatureName
		{
			get
			{
				return TranslateString(AppResources.Mystery_Gift_FeatureNameField);
			}
		}

		public static string Mystery_Gift_RecoveredField
		{
			get
			{
				return "Mystery_Gift_Recovered";
			}
		}

		public static string Mystery_Gift_Recovered
		{
			get
			{
				return TranslateString(AppResources.Mystery_Gift_RecoveredField);
			}
		}

		public static string Mystery_Gift_recovery_bonusField
		{
			get
			{
				return "Mystery_Gift_recovery_bonus";
			}
		}

		public static string Mystery_Gift_recovery_bonus
		{
			get
			{
				return TranslateString(AppResources.Mystery_Gift_recovery_bonusField);
			}
		}

		public static string NInRowSharingField
		{
			get
			{
				return "NInRowSharing";
			}
		}

		public static string NInRowSharing
		{
			get
			{
				return TranslateString(AppResources.NInRowSharingField);
			}
		}

		public static string NInRowSharingTitleField
		{
			get
			{
				return "NInRowSharingTitle";
			}
		}

		public static string NInRowSharingTitle
		{
			get
			{
				return TranslateString(AppResources.NInRowSharingTitleField);
			}
		}

		public static string NewsFeedGreetingField
		{
			get
			{
				return "NewsFeedGreeting";
			}
		}

		public static string NewsFeedGreeting
		{
			get
			{
				return TranslateString(AppResources.NewsFeedGreetingField);
			}
		}

		/// <summary>
		/// The key here is the short literal "No". The translated property below returns whatever
		/// TranslateString gives for it.
		/// </summary>
		public static string NoField
		{
			get
			{
				return "No";
			}
		}

		public static string No
		{
			get
			{
				return TranslateString(AppResources.NoField);
			}
		}

		/// <summary>
		/// The Notification keys only supply text. Scheduling or showing a notification happens
		/// outside these getters, which do nothing beyond returning the key or its translation.
		/// </summary>
		public static string Notification_CollectSpecialBonusNowField
		{
			get
			{
				return "Notification_CollectSpecialBonusNow";
			}
		}

		public static string Notification_CollectSpecialBonusNow
		{
			get
			{
				return TranslateString(AppResources.Notification_CollectSpecialBonusNowField);
			}
		}

		public static string Notification_DontMissLotoBonusField
		{
			get
			{
				return "Notification_DontMissLotoBonus";
			}
		}

		public static string Notification_DontMissLotoBonus
		{
			get
			{
				return TranslateString(AppResources.Notification_DontMissLotoBonusField);
			}
		}

		public static string Notification_HeyField
		{
			get
			{
				return "Notification_Hey";
			}
		}

		public static string Notification_Hey
		{
			get
			{
				return TranslateString(AppResources.Notification_HeyField);
			}
		}

		public static string Notification_LastChanceLotoBonusField
		{
			get
			{
				return "Notification_LastChanceLotoBonus";
			}
		}

		public static string Notification_LastChanceLotoBonus
		{
			get
			{
				return TranslateString(AppResources.Notification_LastChanceLotoBonusField);
			}
		}

		public static string Notification_MegaBonusField
		{
			get
			{
				return "Notification_MegaBonus";
			}
		}

		public static string Notification_MegaBonus
		{
			get
			{
				return TranslateString(AppResources.Notification_MegaBonusField);
			}
		}

		public static string Notification_SpecialBonusField
		{
			get
			{
				return "Notification_SpecialBonus";
			}
		}

		public static string Notification_SpecialBonus
		{
			get
			{
				return TranslateString(AppResources.Notification_SpecialBonusField);
			}
		}

		public static string Notification_SpecialBonusWaitingField
		{
			get
			{
				return "Notification_SpecialBonusWaiting";
			}
		}

		public static string Notification_SpecialBonusWaiting
		{
			get
			{
				return TranslateString(AppResources.Notification_SpecialBonusWaitingField);
			}
		}

		/// <summary>
		/// This pair only supplies wording for a certificate error notice. No certificate is
		/// inspected or validated in these getters.
		/// </summary>
		public static string Notification_error_ssl_cert_invalidField
		{
			get
			{
				return "Notification_error_ssl_cert_invalid";
			}
		}

		public static string Notification_error_ssl_cert_invalid
		{
			get
			{
				return TranslateString(AppResources.Notification_error_ssl_cert_invalidField);
			}
		}

		/// <summary>
		/// Counted labels again come as singular and plural pairs, for example "Num_Clan_Point" and
		/// "Num_Clan_Points". Nothing here chooses between them by number.
		/// </summary>
		public static string Num_Clan_PointField
		{
			get
			{
				return "Num_Clan_Point";
			}
		}

		public static string Num_Clan_Point
		{
			get
			{
				return TranslateString(AppResources.Num_Clan_PointField);
			}
		}

		public static string Num_Clan_PointsField
		{
			get
			{
				return "Num_Clan_Points";
			}
		}

		public static string Num_Clan_Points
		{
			get
			{
				return TranslateString(AppResources.Num_Clan_PointsField);
			}
		}

		public static string Num_Club_PointField
		{
			get
			{
				return "Num_Club_Point";
			}
		}

		public static string Num_Club_Point
		{
			get
			{
				return TranslateString(AppResources.Num_Club_PointField);
			}
		}

		public static string Num_Club_PointsField
		{
			get
			{
				return "Num_Club_Points";
			}
		}

		public static string Num_Club_Points
		{
			get
			{
				return TranslateString(AppResources.Num_Club_PointsField);
			}
		}

		public static string Num_Dash_PointField
		{
			get
			{
				return "Num_Dash_Point";
			}
		}

		public static string Num_Dash_Point
		{
			get
			{
				return TranslateString(AppResources.Num_Dash_PointField);
			}
		}

		public static string Num_Dash_PointsField
		{
			get
			{
				return "Num_Dash_Points";
			}
		}

		public static string Num_Dash_Points
		{
			get
			{
				return TranslateString(AppResources.Num_Dash_PointsField);
			}
		}

		public static string Num_Dice_RollField
		{
			get
			{
				return "Num_Dice_Roll";
			}
		}

		public static string Num_Dice_Roll
		{
			get
			{
				return TranslateString(AppResources.Num_Dice_RollField);
			}
		}

		public static string Num_Dice_RollsField
		{
			get
			{
				return "Num_Dice_Rolls";
			}
		}

		public static string Num_Dice_Rolls
		{
			get
			{
				return TranslateString(AppResources.Num_Dice_RollsField);
			}
		}

		public static string Num_ExtraPicksField
		{
			get
			{
				return "Num_ExtraPicks";
			}
		}

		public static string Num_ExtraPicks
		{
			get
			{
				return TranslateString(AppResources.Num_ExtraPicksField);
			}
		}

		public static string Num_Fun_PointField
		{
			get
			{
				return "Num_Fun_Point";
			}
		}

		public static string Num_Fun_Point
		{
			get
			{
				return TranslateString(AppResources.Num_Fun_PointField);
			}
		}

		public static string Num_Fun_PointsField
		{
			get
			{
				return "Num_Fun_Points";
			}
		}

		public static string Num_Fun_Points
		{
			get
			{
				return TranslateString(AppResources.Num_Fun_PointsField);
			}
		}

		public static string Num_GameManiaField
		{
			get
			{
				return "Num_GameMania";
			}
		}

		public static string Num_GameMania
		{
			get
			{
				return TranslateString(AppResources.Num_GameManiaField);
			}
		}

		/// <summary>
		/// For example, reading Num_Gem sends "Num_Gem" and reading Num_Gems sends "Num_Gems". Both
		/// go through the same TranslateString call with no count passed.
		/// </summary>
		public static string Num_GemField
		{
			get
			{
				return "Num_Gem";
			}
		}

		public static string Num_Gem
		{
			get
			{
				return TranslateString(AppResources.Num_GemField);
			}
		}

		public static string Num_GemsField
		{
			get
			{
				return "Num_Gems";
			}
		}

		public static string Num_Gems
		{
			get
			{
				return TranslateString(AppResources.Num_GemsField);
			}
		}

		public static string Num_HintsField
		{
			get
			{
				return "Num_Hints";
			}
		}

		public static string Num_Hints
		{
			get
			{
				return TranslateString(AppResources.Num_HintsField);
			}
		}

		public static string Num_SeasonSafeCoinsField
		{
			get
			{
				return "Num_SeasonSafeCoins";
			}
		}

		public static string Num_SeasonSafeCoins
		{
			get
			{
				return TranslateString(AppResources.Num_SeasonSafeCoinsField);
			}
		}

		public static string Num_StarWildBagField
		{
			get
			{
				return "Num_StarWildBag";
			}
		}

		public static string Num_StarWildBag
		{
			get
			{
				return TranslateString(AppResources.Num_StarWildBagField);
			}
		}

		public static string NumberSlotoCardsField
		{
			get
			{
				return "NumberSlotoCards";
			}
		}

		public static string NumberSlotoCards
		{
			get
			{
				return TranslateString(AppResources.NumberSlotoCardsField);
			}
		}

		/// <summary>
		/// Reads "One_Connect_Dialogue_Retry" through its Field getter. The retry behaviour itself
		/// is not part of this class; only the text is looked up here.
		/// </summary>
		public static string One_Connect_Dialogue_RetryField
		{
			get
			{
				return "One_Connect_Dialogue_Retry";
			}
		}

		public static string One_Connect_Dialogue_Retry
		{
			get
			{
				return TranslateString(AppResources.One_Connect_Dialogue_RetryField);
			}
		}

		public static string Pachinko_Reward_LionMiniGameField
		{
			get
			{
				return "Pachinko_Reward_LionMiniGame";
			}
		}

		public static string Pachinko_Reward_LionMiniGame
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_LionMiniGameField);
			}
		}

		/// <summary>
		/// The Pachinko reward keys from here on each map one reward kind to its own text. Adding a
		/// reward kind means adding another Field and translated pair with a matching literal.
		/// </summary>
		public static string Pachinko_Reward_MfeField
		{
			get
			{
				return "Pachinko_Reward_Mfe";
			}
		}

		public static string Pachinko_Reward_Mfe
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_MfeField);
			}
		}

		public static string Pachinko_Reward_MfeCommonField
		{
			get
			{
				return "Pachinko_Reward_MfeCommon";
			}
		}

		public static string Pachinko_Reward_MfeCommon
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_MfeCommonField);
			}
		}

		public static string Pachinko_Reward_PiggyField
		{
			get
			{
				return "Pachinko_Reward_Piggy";
			}
		}

		public static string Pachinko_Reward_Piggy
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_PiggyField);
			}
		}

		public static string Pachinko_Reward_PlayTextField
		{
			get
			{
				return "Pachinko_Reward_PlayText";
			}
		}

		public static string Pachinko_Reward_PlayText
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_PlayTextField);
			}
		}

		public static string Pachinko_Reward_SicBoField
		{
			get
			{
				return "Pachinko_Reward_SicBo";
			}
		}

		public static string Pachinko_Reward_SicBo
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_SicBoField);
			}
		}

		public static string Pachinko_Reward_SkuTextField
		{
			get
			{
				return "Pachinko_Reward_SkuText";
			}
		}

		public static string Pachinko_Reward_SkuText
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_SkuTextField);
			}
		}

		public static string Pachinko_Reward_TextField
		{
			get
			{
				return "Pachinko_Reward_Text";
			}
		}

		public static string Pachinko_Reward_Text
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_TextField);
			}
		}

		public static string Pachinko_Reward_WildCardField
		{
			get
			{
				return "Pachinko_Reward_WildCard";
			}
		}

		public static string Pachinko_Reward_WildCard
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Reward_WildCardField);
			}
		}

		/// <summary>
		/// The title keys "Pachinko_Title_Classic" and "Pachinko_Title_Heat" are looked up
		/// separately. Which one is shown is decided by the caller.
		/// </summary>
		public static string Pachinko_Title_ClassicField
		{
			get
			{
				return "Pachinko_Title_Classic";
			}
		}

		public static string Pachinko_Title_Classic
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Title_ClassicField);
			}
		}

		public static string Pachinko_Title_HeatField
		{
			get
			{
				return "Pachinko_Title_Heat";
			}
		}

		public static string Pachinko_Title_Heat
		{
			get
			{
				return TranslateString(AppResources.Pachinko_Title_HeatField);
			}
		}

		public static string Pachinko_UI_AreYouSurePriceField
		{
			get
			{
				return "Pachinko_UI_AreYouSurePrice";
			}
		}

		/// <summary>
		/// Returns the text for "Pachinko_UI_AreYouSurePrice" as stored. Any price shown with it is
		/// combined by the caller, since this getter takes no arguments.
		/// </summary>
		public static string Pachinko_UI_AreYouSurePrice
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_AreYouSurePriceField);
			}
		}

		/// <summary>
		/// Ball counts use four keys: singular and plural, each with and without "InSphere". The
		/// caller selects among them; this class has no logic tying a number of balls to a key.
		/// </summary>
		public static string Pachinko_UI_BallField
		{
			get
			{
				return "Pachinko_UI_Ball";
			}
		}

		public static string Pachinko_UI_Ball
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BallField);
			}
		}

		public static string Pachinko_UI_BallInSphereField
		{
			get
			{
				return "Pachinko_UI_BallInSphere";
			}
		}

		public static string Pachinko_UI_BallInSphere
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BallInSphereField);
			}
		}

		public static string Pachinko_UI_BallsField
		{
			get
			{
				return "Pachinko_UI_Balls";
			}
		}

		public static string Pachinko_UI_Balls
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BallsField);
			}
		}

		public static string Pachinko_UI_BallsInSphereField
		{
			get
			{
				return "Pachinko_UI_BallsInSphere";
			}
		}

		public static string Pachinko_UI_BallsInSphere
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BallsInSphereField);
			}
		}

		public static string Pachinko_UI_BallsLeftField
		{
			get
			{
				return "Pachinko_UI_BallsLeft";
			}
		}

		public static string Pachinko_UI_BallsLeft
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BallsLeftField);
			}
		}

		public static string Pachinko_UI_BiggerPrizeField
		{
			get
			{
				return "Pachinko_UI_BiggerPrize";
			}
		}

		public static string Pachinko_UI_BiggerPrize
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_BiggerPrizeField);
			}
		}

		public static string Pachinko_UI_ClickToField
		{
			get
			{
				return "Pachinko_UI_ClickTo";
			}
		}

		public static string Pachinko_UI_ClickTo
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_ClickToField);
			}
		}

		public static string Pachinko_UI_CongratulationsField
		{
			get
			{
				return "Pachinko_UI_Congratulations";
			}
		}

		public static string Pachinko_UI_Congratulations
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_CongratulationsField);
			}
		}

		public static string Pachinko_UI_ContinuePlayingField
		{
			get
			{
				return "Pachinko_UI_ContinuePlaying";
			}
		}

		public static string Pachinko_UI_ContinuePlaying
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_ContinuePlayingField);
			}
		}

		public static string Pachinko_UI_DropField
		{
			get
			{
				return "Pachinko_UI_Drop";
			}
		}

		public static string Pachinko_UI_Drop
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_DropField);
			}
		}

		public static string Pachinko_UI_NextChanceField
		{
			get
			{
				return "Pachinko_UI_NextChance";
			}
		}

		public static string Pachinko_UI_NextChance
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_NextChanceField);
			}
		}

		public static string Pachinko_UI_PlayAgainField
		{
			get
			{
				return "Pachinko_UI_PlayAgain";
			}
		}

		public static string Pachinko_UI_PlayAgain
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_PlayAgainField);
			}
		}

		public static string Pachinko_UI_PlayedWithField
		{
			get
			{
				return "Pachinko_UI_PlayedWith";
			}
		}

		public static string Pachinko_UI_PlayedWith
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_PlayedWithField);
			}
		}

		public static string Pachinko_UI_ProgressSavedField
		{
			get
			{
				return "Pachinko_UI_ProgressSaved";
			}
		}

		public static string Pachinko_UI_ProgressSaved
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_ProgressSavedField);
			}
		}

		public static string Pachinko_UI_RewardField
		{
			get
			{
				return "Pachinko_UI_Reward";
			}
		}

		public static string Pachinko_UI_Reward
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_RewardField);
			}
		}

		public static string Pachinko_UI_RewardTemplateField
		{
			get
			{
				return "Pachinko_UI_RewardTemplate";
			}
		}

		/// <summary>
		/// The text for "Pachinko_UI_RewardTemplate" comes back with no formatting applied. Filling
		/// any reward details into it is left to the code that reads this property.
		/// </summary>
		public static string Pachinko_UI_RewardTemplate
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_RewardTemplateField);
			}
		}

		public static string Pachinko_UI_TheChallengeField
		{
			get
			{
				return "Pachinko_UI_TheChallenge";
			}
		}

		public static string Pachinko_UI_TheChallenge
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_TheChallengeField);
			}
		}

		public static string Pachinko_UI_UpSellPriceField
		{
			get
			{
				return "Pachinko_UI_UpSellPrice";
			}
		}

		public static string Pachinko_UI_UpSellPrice
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_UpSellPriceField);
			}
		}

		public static string Pachinko_UI_WinUpToField
		{
			get
			{
				return "Pachinko_UI_WinUpTo";
			}
		}

		public static string Pachinko_UI_WinUpTo
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_WinUpToField);
			}
		}

		public static string Pachinko_UI_YouWinField
		{
			get
			{
				return "Pachinko_UI_YouWin";
			}
		}

		public static string Pachinko_UI_YouWin
		{
			get
			{
				return TranslateString(AppResources.Pachinko_UI_YouWinField);
			}
		}

		/// <summary>
		/// Returns the key "Pachinko_UI_YourTotalWin". Like every Field getter, it can be read on
		/// its own wherever the raw key string is needed rather than its translation.
		/// </summary>
		public static string Pachinko_UI_YourTotalWinField
		{
			get
			{
				return "Pachinko_UI_YourTotalWin";
			}
		}
	}
}
