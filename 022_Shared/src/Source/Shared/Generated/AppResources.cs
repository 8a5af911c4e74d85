/*
 * Maps text keys to translated text through pairs of static, read-only properties. In each pair,
 * the property ending in Field returns a fixed key literal. The property without that suffix
 * passes that key to the class's own static TranslateString method and returns its result. Control
 * runs one way: a caller reads the plain property, which reads the Field property, which yields
 * the literal. No field, cache or other state is kept, so there is no call order to respect, and
 * every read asks TranslateString again. The pairs are laid out in ordinal, case-sensitive order
 * of their keys.
 */
using Evtero;

namespace BRITEVEX.TextResources
{
    public static partial class AppResources
    {
        /// <summary>
        /// AppResources is static, so members are reached as AppResources.Popups_title_SorryField,
        /// with no instance. A Field member gives the key, not display text. Use it where a key is
        /// wanted, and read the plain property where the translated text is wanted.
        /// </summary>
        public static string Popups_title_SorryField
        {
            get
            {
                // A string literal is interned, so each read hands back the same string instance.
                // Comparing it by value with == and comparing it by reference give the same
                // answer.
                return "Popups_title_Sorry";
            }
        }
        /// <summary>
        /// Worked trace: reading Popups_title_Sorry evaluates Popups_title_SorryField, which gives
        /// "Popups_title_Sorry". That string is the only argument passed to TranslateString, and
        /// its return value comes back with no trimming, formatting or fallback added here.
        /// </summary>
        public static string Popups_title_Sorry
        {
            get
            {
                // TranslateString is called unqualified inside a static class, so it binds to a
                // static method of AppResources itself. Nothing here keeps its answer, so if that
                // answer changes for this key, the next read shows the new text.
                return TranslateString(Popups_title_SorryField);
            }
        }
        /// <summary>
        /// The EMark key is separate, not a suffix added to Sorry at run time. The two pairs share
        /// nothing but the TranslateString call, so editing one key leaves the other's text as it
        /// was.
        /// </summary>
        public static string Popups_title_SorryEMarkField
        {
            get
            {
                // The literal equals the property name minus "Field", and every pair below keeps
                // this pattern. Renaming the C# property alone does not change the literal, so the
                // key sent to TranslateString stays the same.
                return "Popups_title_SorryEMark";
            }
        }
        public static string Popups_title_SorryEMark
        {
            get
            {
                return TranslateString(Popups_title_SorryEMarkField);
            }
        }
        /// <summary>
        /// "SpaceOopsDots" comes after "SorryEMark" because 'p' follows 'o' at the second letter of
        /// the last segment. Member order like this has no effect on behaviour; it only shows where
        /// a new pair fits.
        /// </summary>
        public static string Popups_title_SpaceOopsDotsField
        {
            get
            {
                return "Popups_title_SpaceOopsDots";
            }
        }
        public static string Popups_title_SpaceOopsDots
        {
            get
            {
                // The plain getter keeps no state of its own. Any state touched by a read belongs
                // to TranslateString, so reads from different places or threads share nothing
                // inside this class.
                return TranslateString(Popups_title_SpaceOopsDotsField);
            }
        }
        public static string Popups_title_StayUpdatedField
        {
            get
            {
                return "Popups_title_StayUpdated";
            }
        }
        public static string Popups_title_StayUpdated
        {
            get
            {
                return TranslateString(Popups_title_StayUpdatedField);
            }
        }
        public static string Popups_title_SuccessEMarkField
        {
            get
            {
                // Each Field getter returns a non-empty literal, so TranslateString never gets
                // null or an empty key from these properties.
                return "Popups_title_SuccessEMark";
            }
        }
        public static string Popups_title_SuccessEMark
        {
            get
            {
                return TranslateString(Popups_title_SuccessEMarkField);
            }
        }
        /// <summary>
        /// This is a property, not a const, so it can't serve as a switch case label or an
        /// attribute argument. Keys must be compared at run time with == or string.Equals.
        /// </summary>
        public static string Popups_title_TakeALookManField
        {
            get
            {
                return "Popups_title_TakeALookMan";
            }
        }
        public static string Popups_title_TakeALookMan
        {
            get
            {
                // A plain read costs two getter calls plus one TranslateString call. A caller that
                // needs the same text many times in one pass can hold the returned string instead
                // of reading again.
                return TranslateString(Popups_title_TakeALookManField);
            }
        }
        public static string Popups_title_TenField
        {
            get
            {
                // "Ten" here is only part of a key. The getter returns the fixed text
                // "Popups_title_Ten", and no number is parsed or counted.
                return "Popups_title_Ten";
            }
        }
        public static string Popups_title_Ten
        {
            get
            {
                return TranslateString(Popups_title_TenField);
            }
        }
        public static string Popups_title_UnlockNewGameField
        {
            get
            {
                return "Popups_title_UnlockNewGame";
            }
        }
        /// <summary>
        /// Like every plain property, this has no setter. The shown text can change only through
        /// what TranslateString returns for "Popups_title_UnlockNewGame", not by assignment.
        /// </summary>
        public static string Popups_title_UnlockNewGame
        {
            get
            {
                return TranslateString(Popups_title_UnlockNewGameField);
            }
        }
        public static string Popups_title_UpdateApplicationField
        {
            get
            {
                return "Popups_title_UpdateApplication";
            }
        }
        public static string Popups_title_UpdateApplication
        {
            get
            {
                return TranslateString(Popups_title_UpdateApplicationField);
            }
        }
        /// <summary>
        /// The literal is spelled exactly like the property name, "Progreee" included. Changing the
        /// spelling on one side only breaks the name-equals-key pattern, and changing the literal
        /// changes the argument TranslateString receives.
        /// </summary>
        public static string Popups_title_UpdateInProgreeeField
        {
            get
            {
                return "Popups_title_UpdateInProgreee";
            }
        }
        public static string Popups_title_UpdateInProgreee
        {
            get
            {
                return TranslateString(Popups_title_UpdateInProgreeeField);
            }
        }
        public static string Popups_title_WhereDidYouGoField
        {
            get
            {
                return "Popups_title_WhereDidYouGo";
            }
        }
        public static string Popups_title_WhereDidYouGo
        {
            get
            {
                return TranslateString(Popups_title_WhereDidYouGoField);
            }
        }
        /// <summary>
        /// "YAY" comes before "YouHaveWon" because, in ordinal order, 'A' (0x41) is below 'o'
        /// (0x6F) at the second character.
        /// </summary>
        public static string Popups_title_YAYField
        {
            get
            {
                return "Popups_title_YAY";
            }
        }
        public static string Popups_title_YAY
        {
            get
            {
                return TranslateString(Popups_title_YAYField);
            }
        }
        public static string Popups_title_YouHaveWonField
        {
            get
            {
                return "Popups_title_YouHaveWon";
            }
        }
        public static string Popups_title_YouHaveWon
        {
            get
            {
                return TranslateString(Popups_title_YouHaveWonField);
            }
        }
        /// <summary>
        /// "Popups_title_Your" is a prefix of "Popups_title_YourPurchaseInInProcess", so it sorts
        /// first. TranslateString always gets the whole literal, so the prefix links the two keys
        /// only in placement.
        /// </summary>
        public static string Popups_title_YourField
        {
            get
            {
                return "Popups_title_Your";
            }
        }
        public static string Popups_title_Your
        {
            get
            {
                return TranslateString(Popups_title_YourField);
            }
        }
        public static string Popups_title_YourPurchaseInInProcessField
        {
            get
            {
                // "InIn" is kept as it appears in the property name. Any change to this literal
                // changes the key passed to TranslateString for this title.
                return "Popups_title_YourPurchaseInInProcess";
            }
        }
        public static string Popups_title_YourPurchaseInInProcess
        {
            get
            {
                return TranslateString(Popups_title_YourPurchaseInInProcessField);
            }
        }
        /// <summary>
        /// The wasCoinsTxt group comes after the title group because 'w' follows 't' in
        /// "Popups_wasCoinsTxt" against "Popups_title".
        /// </summary>
        public static string Popups_wasCoinsTxt_WasCoinsField
        {
            get
            {
                return "Popups_wasCoinsTxt_WasCoins";
            }
        }
        public static string Popups_wasCoinsTxt_WasCoins
        {
            get
            {
                return TranslateString(Popups_wasCoinsTxt_WasCoinsField);
            }
        }
        public static string Popups_wasCoinsTxt_WasCoinsWithValueField
        {
            get
            {
                // The "WithValue" key goes to TranslateString unchanged, and the result is
                // returned with nothing put into it. Whatever value the name refers to is not
                // supplied by this class.
                return "Popups_wasCoinsTxt_WasCoinsWithValue";
            }
        }
        public static string Popups_wasCoinsTxt_WasCoinsWithValue
        {
            get
            {
                // This getter has no parameters, so no amount can reach it. Its result is the same
                // text whatever value a caller has at hand.
                return TranslateString(Popups_wasCoinsTxt_WasCoinsWithValueField);
            }
        }
        public static string Popups_wasGemsTxt_WasGemsField
        {
            get
            {
                // The gems keys mirror the coins keys but are separate literals. Editing
                // "Popups_wasCoinsTxt_WasCoins" has no effect on "Popups_wasGemsTxt_WasGems", and
                // the other way round.
                return "Popups_wasGemsTxt_WasGems";
            }
        }
        public static string Popups_wasGemsTxt_WasGems
        {
            get
            {
                return TranslateString(Popups_wasGemsTxt_WasGemsField);
            }
        }
        public static string Popups_wasGemsTxt_WasGemsWithValueField
        {
            get
            {
                return "Popups_wasGemsTxt_WasGemsWithValue";
            }
        }
        public static string Popups_wasGemsTxt_WasGemsWithValue
        {
            get
            {
                return TranslateString(Popups_wasGemsTxt_WasGemsWithValueField);
            }
        }
        /// <summary>
        /// Keys have no shared required prefix. "ProfileLoadErrorText" has no "Popups_" part and is
        /// passed to TranslateString whole, just like the prefixed keys.
        /// </summary>
        public static string ProfileLoadErrorTextField
        {
            get
            {
                return "ProfileLoadErrorText";
            }
        }
        public static string ProfileLoadErrorText
        {
            get
            {
                return TranslateString(ProfileLoadErrorTextField);
            }
        }
        public static string ProfileSaveErrorTextField
        {
            get
            {
                // The save key differs from the load key only in "Save" against "Load". Each pair
                // calls TranslateString on its own literal, so the two texts are looked up
                // separately.
                return "ProfileSaveErrorText";
            }
        }
        public static string ProfileSaveErrorText
        {
            get
            {
                return TranslateString(ProfileSaveErrorTextField);
            }
        }
        /// <summary>
        /// This returns text only. Nothing here works out a number of days; it just passes
        /// "PromoCode_DaysLeft" to TranslateString.
        /// </summary>
        public static string PromoCode_DaysLeftField
        {
            get
            {
                return "PromoCode_DaysLeft";
            }
        }
        public static string PromoCode_DaysLeft
        {
            get
            {
                return TranslateString(PromoCode_DaysLeftField);
            }
        }
        public static string PromoCode_ExpiredField
        {
            get
            {
                return "PromoCode_Expired";
            }
        }
        public static string PromoCode_Expired
        {
            get
            {
                return TranslateString(PromoCode_ExpiredField);
            }
        }
        public static string PromoCode_SubtitleField
        {
            get
            {
                return "PromoCode_Subtitle";
            }
        }
        public static string PromoCode_Subtitle
        {
            get
            {
                return TranslateString(PromoCode_SubtitleField);
            }
        }
        /// <summary>
        /// The with-name and without-name greetings are two separate keys. This class does not
        /// choose between them; the caller decides by which property it reads.
        /// </summary>
        public static string PromoCode_WithNameGreetingField
        {
            get
            {
                return "PromoCode_WithNameGreeting";
            }
        }
        public static string PromoCode_WithNameGreeting
        {
            get
            {
                return TranslateString(PromoCode_WithNameGreetingField);
            }
        }
        public static string PromoCode_WithoutNameGreetingField
        {
            get
            {
                return "PromoCode_WithoutNameGreeting";
            }
        }
        public static string PromoCode_WithoutNameGreeting
        {
            get
            {
                return TranslateString(PromoCode_WithoutNameGreetingField);
            }
        }
        public static string PuzzleCardRewardField
        {
            get
            {
                // "PuzzleCardReward" comes before "Puzzlegame_*" in ordinal order because 'C'
                // (0x43) is below 'g' (0x67) after the shared "Puzzle".
                return "PuzzleCardReward";
            }
        }
        public static string PuzzleCardReward
        {
            get
            {
                return TranslateString(PuzzleCardRewardField);
            }
        }
        public static string PuzzleCardRewardCollectField
        {
            get
            {
                return "PuzzleCardRewardCollect";
            }
        }
        public static string PuzzleCardRewardCollect
        {
            get
            {
                // "PuzzleCardRewardCollect" extends "PuzzleCardReward" but is a separate key.
                // Reading PuzzleCardReward never returns the Collect text.
                return TranslateString(PuzzleCardRewardCollectField);
            }
        }
        public static string Puzzlegame_AwesomeField
        {
            get
            {
                return "Puzzlegame_Awesome";
            }
        }
        public static string Puzzlegame_Awesome
        {
            get
            {
                return TranslateString(Puzzlegame_AwesomeField);
            }
        }
        public static string Puzzlegame_CollectField
        {
            get
            {
                return "Puzzlegame_Collect";
            }
        }
        /// <summary>
        /// "Puzzlegame_Collect" and "Puzzlegame_Shiny_Collect" are separate keys. Reading one
        /// property never yields the other's text, even though their names end alike.
        /// </summary>
        public static string Puzzlegame_Collect
        {
            get
            {
                return TranslateString(Puzzlegame_CollectField);
            }
        }
        public static string Puzzlegame_ErrorField
        {
            get
            {
                return "Puzzlegame_Error";
            }
        }
        public static string Puzzlegame_Error
        {
            get
            {
                return TranslateString(Puzzlegame_ErrorField);
            }
        }
        public static string Puzzlegame_ExitField
        {
            get
            {
                return "Puzzlegame_Exit";
            }
        }
        public static string Puzzlegame_Exit
        {
            get
            {
                return TranslateString(Puzzlegame_ExitField);
            }
        }
        public static string Puzzlegame_GetStartedField
        {
            get
            {
                return "Puzzlegame_GetStarted";
            }
        }
        public static string Puzzlegame_GetStarted
        {
            get
            {
                return TranslateString(Puzzlegame_GetStartedField);
            }
        }
        /// <summary>
        /// The Plural and Single getters each return their own translation, with no condition. For
        /// example, reading Puzzlegame_PicksLeft_Single when five picks remain still returns the
        /// single-form text, because nothing here looks at a count.
        /// </summary>
        public static string Puzzlegame_PicksLeft_PluralField
        {
            get
            {
                return "Puzzlegame_PicksLeft_Plural";
            }
        }
        public static string Puzzlegame_PicksLeft_Plural
        {
            get
            {
                return TranslateString(Puzzlegame_PicksLeft_PluralField);
            }
        }
        public static string Puzzlegame_PicksLeft_SingleField
        {
            get
            {
                return "Puzzlegame_PicksLeft_Single";
            }
        }
        public static string Puzzlegame_PicksLeft_Single
        {
            get
            {
                return TranslateString(Puzzlegame_PicksLeft_SingleField);
            }
        }
        /// <summary>
        /// The Shiny keys add a "Shiny_" segment to the Puzzlegame prefix. Since 'S' follows 'P'
        /// and comes before "StartNow", they sit between PicksLeft and StartNow.
        /// </summary>
        public static string Puzzlegame_Shiny_CollectField
        {
            get
            {
                return "Puzzlegame_Shiny_Collect";
            }
        }
        public static string Puzzlegame_Shiny_Collect
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_CollectField);
            }
        }
        public static string Puzzlegame_Shiny_ErrorField
        {
            get
            {
                return "Puzzlegame_Shiny_Error";
            }
        }
        public static string Puzzlegame_Shiny_Error
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_ErrorField);
            }
        }
        public static string Puzzlegame_Shiny_OutOfPicks_CollectButtonField
        {
            get
            {
                return "Puzzlegame_Shiny_OutOfPicks_CollectButton";
            }
        }
        public static string Puzzlegame_Shiny_OutOfPicks_CollectButton
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_OutOfPicks_CollectButtonField);
            }
        }
        /// <summary>
        /// The OutOfPicks RoundsLeft Plural and Single keys follow the same two-key split as
        /// PicksLeft. Both getters run unconditionally, and picking the form is left to the code
        /// that reads them.
        /// </summary>
        public static string Puzzlegame_Shiny_OutOfPicks_RoundsLeft_PluralField
        {
            get
            {
                return "Puzzlegame_Shiny_OutOfPicks_RoundsLeft_Plural";
            }
        }
        public static string Puzzlegame_Shiny_OutOfPicks_RoundsLeft_Plural
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_OutOfPicks_RoundsLeft_PluralField);
            }
        }
        public static string Puzzlegame_Shiny_OutOfPicks_RoundsLeft_SingleField
        {
            get
            {
                return "Puzzlegame_Shiny_OutOfPicks_RoundsLeft_Single";
            }
        }
        public static string Puzzlegame_Shiny_OutOfPicks_RoundsLeft_Single
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_OutOfPicks_RoundsLeft_SingleField);
            }
        }
        public static string Puzzlegame_Shiny_WinScreen_CollectButtonField
        {
            get
            {
                return "Puzzlegame_Shiny_WinScreen_CollectButton";
            }
        }
        public static string Puzzlegame_Shiny_WinScreen_CollectButton
        {
            get
            {
                return TranslateString(Puzzlegame_Shiny_WinScreen_CollectButtonField);
            }
        }
        /// <summary>
        /// StartNow and GetStarted are unrelated keys despite their similar sense. Each returns
        /// only what TranslateString gives for its own literal.
        /// </summary>
        public static string Puzzlegame_StartNowField
        {
            get
            {
                return "Puzzlegame_StartNow";
            }
        }
        public static string Puzzlegame_StartNow
        {
            get
            {
                return TranslateString(Puzzlegame_StartNowField);
            }
        }
        public static string ReceivedAllStarPackageWithCardsFromPreviousAlbumField
        {
            get
            {
                // The literal is long but goes to TranslateString as it is. Nothing here shortens
                // it, splits it or adds any value to it.
                return "ReceivedAllStarPackageWithCardsFromPreviousAlbum";
            }
        }
        public static string ReceivedAllStarPackageWithCardsFromPreviousAlbum
        {
            get
            {
                return TranslateString(ReceivedAllStarPackageWithCardsFromPreviousAlbumField);
            }
        }
        public static string ReceivedPackOfCardsOnTheHouseField
        {
            get
            {
                return "ReceivedPackOfCardsOnTheHouse";
            }
        }
        public static string ReceivedPackOfCardsOnTheHouse
        {
            get
            {
                return TranslateString(ReceivedPackOfCardsOnTheHouseField);
            }
        }
        public static string ReceivedSlotoCardsField
        {
            get
            {
                return "ReceivedSlotoCards";
            }
        }
        public static string ReceivedSlotoCards
        {
            get
            {
                return TranslateString(ReceivedSlotoCardsField);
            }
        }
        public static string RedeemCouponPopup_SuccesfulCoupon_TextField
        {
            get
            {
                // "Succesful" is kept exactly as in the property name. The literal and the name
                // must be changed together to keep the name-equals-key pattern.
                return "RedeemCouponPopup_SuccesfulCoupon_Text";
            }
        }
        public static string RedeemCouponPopup_SuccesfulCoupon_Text
        {
            get
            {
                return TranslateString(RedeemCouponPopup_SuccesfulCoupon_TextField);
            }
        }
        public static string RegistrationInfoForAskSlotoCardField
        {
            get
            {
                return "RegistrationInfoForAskSlotoCard";
            }
        }
        public static string RegistrationInfoForAskSlotoCard
        {
            get
            {
                return TranslateString(RegistrationInfoForAskSlotoCardField);
            }
        }
        public static string Regular_Preloader_Back_to_lobbyField
        {
            get
            {
                // The mixed case in "Back_to_lobby" is part of the key. Under ordinal comparison,
                // a literal that differs only in case is a different string.
                return "Regular_Preloader_Back_to_lobby";
            }
        }
        public static string Regular_Preloader_Back_to_lobby
        {
            get
            {
                return TranslateString(Regular_Preloader_Back_to_lobbyField);
            }
        }
        /// <summary>
        /// "RestoreBalance_" and "RestoreYourBalance_" are different prefixes. The button-price
        /// keys below do not share a literal with the time-ago keys that follow.
        /// </summary>
        public static string RestoreBalance_AreYouSureButtonPriceField
        {
            get
            {
                return "RestoreBalance_AreYouSureButtonPrice";
            }
        }
        public static string RestoreBalance_AreYouSureButtonPrice
        {
            get
            {
                return TranslateString(RestoreBalance_AreYouSureButtonPriceField);
            }
        }
        public static string RestoreBalance_ButtonPriceField
        {
            get
            {
                return "RestoreBalance_ButtonPrice";
            }
        }
        public static string RestoreBalance_ButtonPrice
        {
            get
            {
                return TranslateString(RestoreBalance_ButtonPriceField);
            }
        }
        /// <summary>
        /// The seven RestoreYourBalance time keys are independent getters. Nothing here picks among
        /// OneMinuteAgo, MinutesAgo, HoursMinutesAgo and the others by elapsed time; that choice
        /// belongs to the code reading them.
        /// </summary>
        public static string RestoreYourBalance_DaysAgoField
        {
            get
            {
                return "RestoreYourBalance_DaysAgo";
            }
        }
        public static string RestoreYourBalance_DaysAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_DaysAgoField);
            }
        }
        public static string RestoreYourBalance_HoursAgoField
        {
            get
            {
                return "RestoreYourBalance_HoursAgo";
            }
        }
        public static string RestoreYourBalance_HoursAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_HoursAgoField);
            }
        }
        public static string RestoreYourBalance_HoursMinutesAgoField
        {
            get
            {
                return "RestoreYourBalance_HoursMinutesAgo";
            }
        }
        public static string RestoreYourBalance_HoursMinutesAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_HoursMinutesAgoField);
            }
        }
        public static string RestoreYourBalance_MinutesAgoField
        {
            get
            {
                return "RestoreYourBalance_MinutesAgo";
            }
        }
        public static string RestoreYourBalance_MinutesAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_MinutesAgoField);
            }
        }
        /// <summary>
        /// The "One" keys come after DaysAgo, HoursAgo and MinutesAgo because 'O' follows 'D', 'H'
        /// and 'M'.
        /// </summary>
        public static string RestoreYourBalance_OneDayAgoField
        {
            get
            {
                return "RestoreYourBalance_OneDayAgo";
            }
        }
        public static string RestoreYourBalance_OneDayAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_OneDayAgoField);
            }
        }
        public static string RestoreYourBalance_OneHourAgoField
        {
            get
            {
                return "RestoreYourBalance_OneHourAgo";
            }
        }
        public static string RestoreYourBalance_OneHourAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_OneHourAgoField);
            }
        }
        public static string RestoreYourBalance_OneMinuteAgoField
        {
            get
            {
                return "RestoreYourBalance_OneMinuteAgo";
            }
        }
        public static string RestoreYourBalance_OneMinuteAgo
        {
            get
            {
                return TranslateString(RestoreYourBalance_OneMinuteAgoField);
            }
        }
        /// <summary>
        /// The RestoreYourBalance_* keys come before "RestoredBoosterDefaultType" because, in
        /// ordinal order, 'Y' (0x59) is below 'd' (0x64). A case-insensitive order would put these
        /// in the reverse order.
        /// </summary>
        public static string RestoredBoosterDefaultTypeField
        {
            get
            {
                return "RestoredBoosterDefaultType";
            }
        }
        public static string RestoredBoosterDefaultType
        {
            get
            {
                return TranslateString(RestoredBoosterDefaultTypeField);
            }
        }
        /// <summary>
        /// The "Reward_Booster_Duration_*" keys come before "RewardedVideos_*" because '_' (0x5F)
        /// is below 'e' (0x65) in ordinal order.
        /// </summary>
        public static string Reward_Booster_Duration_DaysField
        {
            get
            {
                return "Reward_Booster_Duration_Days";
            }
        }
        public static string Reward_Booster_Duration_Days
        {
            get
            {
                return TranslateString(Reward_Booster_Duration_DaysField);
            }
        }
        /// <summary>
        /// The Hour and Minutes keys here take no number. The getter returns the translation of the
        /// fixed literal whatever duration a caller means.
        /// </summary>
        public static string Reward_Booster_Duration_HourField
        {
            get
            {
                return "Reward_Booster_Duration_Hour";
            }
        }
        public static string Reward_Booster_Duration_Hour
        {
            get
            {
                return TranslateString(Reward_Booster_Duration_HourField);
            }
        }
        public static string Reward_Booster_Duration_MinutesField
        {
            get
            {
                return "Reward_Booster_Duration_Minutes";
            }
        }
        public static string Reward_Booster_Duration_Minutes
        {
            get
            {
                return TranslateString(Reward_Booster_Duration_MinutesField);
            }
        }
        /// <summary>
        /// The RewardedVideos keys sort by their next segment, with Bonus, RewardDelay and
        /// SpecialBonus in ordinal order. Text and Title under RewardDelay are separate keys.
        /// </summary>
        public static string RewardedVideos_Bonus_TextField
        {
            get
            {
                return "RewardedVideos_Bonus_Text";
            }
        }
        public static string RewardedVideos_Bonus_Text
        {
            get
            {
                return TranslateString(RewardedVideos_Bonus_TextField);
            }
        }
        public static string RewardedVideos_RewardDelay_TextField
        {
            get
            {
                return "RewardedVideos_RewardDelay_Text";
            }
        }
        public static string RewardedVideos_RewardDelay_Text
        {
            get
            {
                return TranslateString(RewardedVideos_RewardDelay_TextField);
            }
        }
        public static string RewardedVideos_RewardDelay_TitleField
        {
            get
            {
                return "RewardedVideos_RewardDelay_Title";
            }
        }
        public static string RewardedVideos_RewardDelay_Title
        {
            get
            {
                return TranslateString(RewardedVideos_RewardDelay_TitleField);
            }
        }
        public static string RewardedVideos_SpecialBonus_TitleField
        {
            get
            {
                return "RewardedVideos_SpecialBonus_Title";
            }
        }
        public static string RewardedVideos_SpecialBonus_Title
        {
            get
            {
                return TranslateString(RewardedVideos_SpecialBonus_TitleField);
            }
        }
        /// <summary>
        /// This key uses the "Rewards_" prefix, while the Reward_Booster_Duration_Hour key uses
        /// "Reward_". They are different literals, so making one spelling match the other changes
        /// which key TranslateString receives.
        /// </summary>
        public static string Rewards_Booster_Duration_HoursField
        {
            get
            {
                return "Rewards_Booster_Duration_Hours";
            }
        }
        public static string Rewards_Booster_Duration_Hours
        {
            get
            {
                return TranslateString(Rewards_Booster_Duration_HoursField);
            }
        }
        /// <summary>
        /// "RollingOffer_Was" comes after "Rewards_*" since 'o' follows 'e' at the second
        /// character. It returns only the translated word or phrase, with no price put into it.
        /// </summary>
        public static string RollingOffer_WasField
        {
            get
            {
                return "RollingOffer_Was";
            }
        }
        public static string RollingOffer_Was
        {
            get
            {
                return TranslateString(RollingOffer_WasField);
            }
        }
        /// <summary>
        /// The seven Ruby_Vs_Pearl keys are separate getters. "Reel_Array_Text" comes before
        /// "Reel_Arrays_Text" because '_' (0x5F) is below 's' (0x73).
        /// </summary>
        public static string Ruby_Vs_Pearl_Social_BonusField
        {
            get
            {
                return "Ruby_Vs_Pearl_Social_Bonus";
            }
        }
        public static string Ruby_Vs_Pearl_Social_Bonus
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Social_BonusField);
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_And_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_And_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_And_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_And_TextField);
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Reel_Array_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_Reel_Array_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Reel_Array_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_Reel_Array_TextField);
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Reel_Arrays_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_Reel_Arrays_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Reel_Arrays_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_Reel_Arrays_TextField);
            }
        }
        /// <summary>
        /// "Wild_Reel_Text" and "Wild_Reels_Text" are both kept as separate keys. Nothing here
        /// chooses between them by the number of reels.
        /// </summary>
        public static string Ruby_Vs_Pearl_Start_Fs_Wild_Reel_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_Wild_Reel_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Wild_Reel_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_Wild_Reel_TextField);
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Wild_Reels_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_Wild_Reels_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_Wild_Reels_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_Wild_Reels_TextField);
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_With_TextField
        {
            get
            {
                return "Ruby_Vs_Pearl_Start_Fs_With_Text";
            }
        }
        public static string Ruby_Vs_Pearl_Start_Fs_With_Text
        {
            get
            {
                return TranslateString(Ruby_Vs_Pearl_Start_Fs_With_TextField);
            }
        }
        /// <summary>
        /// "SearchFriends" and "Seconds" are ordered by 'a' against 'c' at the third character.
        /// Each pair's getter runs only when that property is read, and no member has a static
        /// initializer.
        /// </summary>
        public static string SearchFriendsField
        {
            get
            {
                return "SearchFriends";
            }
        }
        public static string SearchFriends
        {
            get
            {
                return TranslateString(SearchFriendsField);
            }
        }
        public static string SecondsField
        {
            get
            {
                return "Seconds";
            }
        }
        public static string Seconds
        {
            get
            {
                return TranslateString(SecondsField);
            }
        }
        /// <summary>
        /// "SendSMSText" comes before "SentFriends" because 'd' is below 't' at the fourth
        /// character. The literal is passed whole, with no text substituted.
        /// </summary>
        public static string SendSMSTextField
        {
            get
            {
                return "SendSMSText";
            }
        }
        public static string SendSMSText
        {
            get
            {
                return TranslateString(SendSMSTextField);
            }
        }
        public static string SentFriendsField
        {
            get
            {
                return "SentFriends";
            }
        }
        public static string SentFriends
        {
            get
            {
                return TranslateString(SentFriendsField);
            }
        }
        /// <summary>
        /// This key ends in lowercase "text", while many others end in "Text". Under ordinal
        /// comparison these count as different strings, so the case must be kept as it is.
        /// </summary>
        public static string ServicePopup_VipBox_textField
        {
            get
            {
                return "ServicePopup_VipBox_text";
            }
        }
        public static string ServicePopup_VipBox_text
        {
            get
            {
                return TranslateString(ServicePopup_VipBox_textField);
            }
        }
        /// <summary>
        /// "Share" is a prefix of "ShareAndCollectCoinsEveryDay" and "ShareFailed", so it sorts
        /// first. Each of these is still passed to TranslateString as its own full literal.
        /// </summary>
        public static string ShareField
        {
            get
            {
                return "Share";
            }
        }
        public static string Share
        {
            get
            {
                return TranslateString(ShareField);
            }
        }
        public static string ShareAndCollectCoinsEveryDayField
        {
            get
            {
                return "ShareAndCollectCoinsEveryDay";
            }
        }
        public static string ShareAndCollectCoinsEveryDay
        {
            get
            {
                return TranslateString(ShareAndCollectCoinsEveryDayField);
            }
        }
        public static string ShareFailedField
        {
            get
            {
                return "ShareFailed";
            }
        }
        public static string ShareFailed
        {
            get
            {
                return TranslateString(ShareFailedField);
            }
        }
        /// <summary>
        /// "Sharing_*" comes after "ShareFailed" because 'i' follows 'e' at the fifth character.
        /// Title and Description are separate keys read through separate getters.
        /// </summary>
        public static string Sharing_MegaBonus_MegaBonusSharingDescriptionField
        {
            get
            {
                return "Sharing_MegaBonus_MegaBonusSharingDescription";
            }
        }
        public static string Sharing_MegaBonus_MegaBonusSharingDescription
        {
            get
            {
                return TranslateString(Sharing_MegaBonus_MegaBonusSharingDescriptionField);
            }
        }
        public static string Sharing_MegaBonus_MegaBonusSharingTitleField
        {
            get
            {
                return "Sharing_MegaBonus_MegaBonusSharingTitle";
            }
        }
        public static string Sharing_MegaBonus_MegaBonusSharingTitle
        {
            get
            {
                return TranslateString(Sharing_MegaBonus_MegaBonusSharingTitleField);
            }
        }
        /// <summary>
        /// "SicBoReward_for_Challenges" and "SilverLionMiniGame_for_Challenges" share a suffix but
        /// are different keys. Nothing here builds keys from parts, so each must be written out in
        /// full.
        /// </summary>
        public static string SicBoReward_for_ChallengesField
        {
            get
            {
                return "SicBoReward_for_Challenges";
            }
        }
        public static string SicBoReward_for_Challenges
        {
            get
            {
                return TranslateString(SicBoReward_for_ChallengesField);
            }
        }
        public static string SignInIssueField
        {
            get
            {
                return "SignInIssue";
            }
        }
        public static string SignInIssue
        {
            get
            {
                return TranslateString(SignInIssueField);
            }
        }
        public static string SilverLionMiniGame_for_ChallengesField
        {
            get
            {
                return "SilverLionMiniGame_for_Challenges";
            }
        }
        public static string SilverLionMiniGame_for_Challenges
        {
            get
            {
                return TranslateString(SilverLionMiniGame_for_ChallengesField);
            }
        }
        /// <summary>
        /// The Slot388 keys come before "SlotoBoss_Social_Bonus" because '3' (0x33) is below 'o'
        /// (0x6F) after "Slot". The "Pattern" text is returned as given, with nothing filled in.
        /// </summary>
        public static string Slot388PaytableCoinsPatternField
        {
            get
            {
                return "Slot388PaytableCoinsPattern";
            }
        }
        public static string Slot388PaytableCoinsPattern
        {
            get
            {
                return TranslateString(Slot388PaytableCoinsPatternField);
            }
        }
        public static string Slot388TopTooltipValuePatternField
        {
            get
            {
                return "Slot388TopTooltipValuePattern";
            }
        }
        public static string Slot388TopTooltipValuePattern
        {
            get
            {
                return TranslateString(Slot388TopTooltipValuePatternField);
            }
        }
        public static string SlotoBoss_Social_BonusField
        {
            get
            {
                return "SlotoBoss_Social_Bonus";
            }
        }
        public static string SlotoBoss_Social_Bonus
        {
            get
            {
                return TranslateString(SlotoBoss_Social_BonusField);
            }
        }
        /// <summary>
        /// "SlotoCardAdded" comes before "SlotoCardsArchiveHeaderText" because 'A' is below 's'
        /// after "SlotoCard".
        /// </summary>
        public static string SlotoCardAddedField
        {
            get
            {
                return "SlotoCardAdded";
            }
        }
        public static string SlotoCardAdded
        {
            get
            {
                return TranslateString(SlotoCardAddedField);
            }
        }
        public static string SlotoCardsArchiveHeaderTextField
        {
            get
            {
                return "SlotoCardsArchiveHeaderText";
            }
        }
        public static string SlotoCardsArchiveHeaderText
        {
            get
            {
                return TranslateString(SlotoCardsArchiveHeaderTextField);
            }
        }
        /// <summary>
        /// "SlotoCardsBingoBonusTitle" comes before "SlotoCardsBingoBonus_Bingo" because 'T' (0x54)
        /// is below '_' (0x5F). A comparison that lowercases first would swap them, since 't' is
        /// 0x74.
        /// </summary>
        public static string SlotoCardsBingoBonusTitleField
        {
            get
            {
                return "SlotoCardsBingoBonusTitle";
            }
        }
        public static string SlotoCardsBingoBonusTitle
        {
            get
            {
                return TranslateString(SlotoCardsBingoBonusTitleField);
            }
        }
        public static string SlotoCardsBingoBonus_BingoField
        {
            get
            {
                return "SlotoCardsBingoBonus_Bingo";
            }
        }
        public static string SlotoCardsBingoBonus_Bingo
        {
            get
            {
                return TranslateString(SlotoCardsBingoBonus_BingoField);
            }
        }
        public static string SlotoCardsBingoBonus_GoldenBingoField
        {
            get
            {
                return "SlotoCardsBingoBonus_GoldenBingo";
            }
        }
        public static string SlotoCardsBingoBonus_GoldenBingo
        {
            get
            {
                return TranslateString(SlotoCardsBingoBonus_GoldenBingoField);
            }
        }
        public static string SlotoCardsBingoBonus_TotalBingoField
        {
            get
            {
                return "SlotoCardsBingoBonus_TotalBingo";
            }
        }
        public static string SlotoCardsBingoBonus_TotalBingo
        {
            get
            {
                return TranslateString(SlotoCardsBingoBonus_TotalBingoField);
            }
        }
        /// <summary>
        /// "SlotoCardsBingo_Board_Prize_Header" follows the "SlotoCardsBingoBonus*" keys because,
        /// right after "SlotoCardsBingo", 'B' is below '_'.
        /// </summary>
        public static string SlotoCardsBingo_Board_Prize_HeaderField
        {
            get
            {
                return "SlotoCardsBingo_Board_Prize_Header";
            }
        }
        public static string SlotoCardsBingo_Board_Prize_Header
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Board_Prize_HeaderField);
            }
        }
        public static string SlotoCardsBingo_Line_Prize_HeaderField
        {
            get
            {
                return "SlotoCardsBingo_Line_Prize_Header";
            }
        }
        public static string SlotoCardsBingo_Line_Prize_Header
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Line_Prize_HeaderField);
            }
        }
        /// <summary>
        /// "Line_Prize_Up_To_Header" is a separate key from "Line_Prize_Header". Reading one never
        /// returns the other's text, even though the second is contained in the first.
        /// </summary>
        public static string SlotoCardsBingo_Line_Prize_Up_To_HeaderField
        {
            get
            {
                return "SlotoCardsBingo_Line_Prize_Up_To_Header";
            }
        }
        public static string SlotoCardsBingo_Line_Prize_Up_To_Header
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Line_Prize_Up_To_HeaderField);
            }
        }
        public static string SlotoCardsBingo_Reward_Error_ButtonField
        {
            get
            {
                return "SlotoCardsBingo_Reward_Error_Button";
            }
        }
        public static string SlotoCardsBingo_Reward_Error_Button
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Reward_Error_ButtonField);
            }
        }
        /// <summary>
        /// Line1 and Line2 are separate keys with separate getters. Nothing here joins them or adds
        /// a line break, so any joining happens in the code that reads both.
        /// </summary>
        public static string SlotoCardsBingo_Reward_Error_Line1Field
        {
            get
            {
                return "SlotoCardsBingo_Reward_Error_Line1";
            }
        }
        public static string SlotoCardsBingo_Reward_Error_Line1
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Reward_Error_Line1Field);
            }
        }
        public static string SlotoCardsBingo_Reward_Error_Line2Field
        {
            get
            {
                return "SlotoCardsBingo_Reward_Error_Line2";
            }
        }
        public static string SlotoCardsBingo_Reward_Error_Line2
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Reward_Error_Line2Field);
            }
        }
        public static string SlotoCardsBingo_Reward_Error_TitleField
        {
            get
            {
                return "SlotoCardsBingo_Reward_Error_Title";
            }
        }
        public static string SlotoCardsBingo_Reward_Error_Title
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Reward_Error_TitleField);
            }
        }
        public static string SlotoCardsBingo_Special_Coming_SoonField
        {
            get
            {
                return "SlotoCardsBingo_Special_Coming_Soon";
            }
        }
        public static string SlotoCardsBingo_Special_Coming_Soon
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Special_Coming_SoonField);
            }
        }
        /// <summary>
        /// "SlotoCardsBingo_Timer_Day" is a prefix of "SlotoCardsBingo_Timer_Days" and sorts first.
        /// Neither getter takes a count, so the singular or plural choice is not made here.
        /// </summary>
        public static string SlotoCardsBingo_Timer_DayField
        {
            get
            {
                return "SlotoCardsBingo_Timer_Day";
            }
        }
        public static string SlotoCardsBingo_Timer_Day
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Timer_DayField);
            }
        }
        public static string SlotoCardsBingo_Timer_DaysField
        {
            get
            {
                return "SlotoCardsBingo_Timer_Days";
            }
        }
        public static string SlotoCardsBingo_Timer_Days
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Timer_DaysField);
            }
        }
        /// <summary>
        /// The Unavailable_Error group has the same Button, Line1, Line2 and Title layout as
        /// Reward_Error. All eight literals are distinct, so the two error screens get their text
        /// separately.
        /// </summary>
        public static string SlotoCardsBingo_Unavailable_Error_ButtonField
        {
            get
            {
                return "SlotoCardsBingo_Unavailable_Error_Button";
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Button
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Unavailable_Error_ButtonField);
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Line1Field
        {
            get
            {
                return "SlotoCardsBingo_Unavailable_Error_Line1";
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Line1
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Unavailable_Error_Line1Field);
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Line2Field
        {
            get
            {
                return "SlotoCardsBingo_Unavailable_Error_Line2";
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Line2
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Unavailable_Error_Line2Field);
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_TitleField
        {
            get
            {
                return "SlotoCardsBingo_Unavailable_Error_Title";
            }
        }
        public static string SlotoCardsBingo_Unavailable_Error_Title
        {
            get
            {
                return TranslateString(SlotoCardsBingo_Unavailable_Error_TitleField);
            }
        }
        /// <summary>
        /// "SlotoCardsHeader" and "SlotoCardsSent" come before "SlotoCards_*" because 'H' and 'S'
        /// are both below '_' in ordinal order.
        /// </summary>
        public static string SlotoCardsHeaderField
        {
            get
            {
                return "SlotoCardsHeader";
            }
        }
        public static string SlotoCardsHeader
        {
            get
            {
                return TranslateString(SlotoCardsHeaderField);
            }
        }
        public static string SlotoCardsSentField
        {
            get
            {
                return "SlotoCardsSent";
            }
        }
        public static string SlotoCardsSent
        {
            get
            {
                return TranslateString(SlotoCardsSentField);
            }
        }
        /// <summary>
        /// The doubled "Header" in the key is part of the literal and matches the property name. It
        /// must be kept exactly, or the string TranslateString receives changes.
        /// </summary>
        public static string SlotoCards_AlbumHeaderHeaderToWinField
        {
            get
            {
                return "SlotoCards_AlbumHeaderHeaderToWin";
            }
        }
        public static string SlotoCards_AlbumHeaderHeaderToWin
        {
            get
            {
                return TranslateString(SlotoCards_AlbumHeaderHeaderToWinField);
            }
        }
        public static string SlotoCards_AlbumRewardField
        {
            get
            {
                return "SlotoCards_AlbumReward";
            }
        }
        public static string SlotoCards_AlbumReward
        {
            get
            {
                return TranslateString(SlotoCards_AlbumRewardField);
            }
        }
        /// <summary>
        /// "SlotoCards_AlbumTitle" comes after "SlotoCards_AlbumReward" because 'T' follows 'R'.
        /// Like every Field getter, this returns the key text, not translated text.
        /// </summary>
        public static string SlotoCards_AlbumTitleField
        {
            get
            {
                return "SlotoCards_AlbumTitle";
            }
        }
    }
}
