#pragma warning disable 1591

namespace BRITEVEX.TextResources {

    public static partial class AppResources {

        /// <summary>
        /// Despite the suffix, each ...Field member is a get-only property, not a field, so nothing
        /// can assign to it. It returns the same literal on every read, and because C# interns
        /// string literals, repeated reads give the same string instance.
        /// </summary>
        public static string Challenges_GET_ITField {
            // Changing this literal changes the key that Challenges_GET_IT sends to
            // TranslateString, but not the property name, so callers still compile and now receive
            // a different lookup result.
            get { return "Challenges_GET_IT"; }
        }

        /// <summary>
        /// Trace: reading Challenges_GET_IT first evaluates Challenges_GET_ITField, which gives
        /// "Challenges_GET_IT", then returns TranslateString("Challenges_GET_IT"). No null or empty
        /// check is made here, so callers get exactly what TranslateString returns.
        /// </summary>
        public static string Challenges_GET_IT {
            get { return TranslateString(Challenges_GET_ITField); }
        }

        /// <summary>
        /// Capitals and underscores in keys such as "Challenges_GO_DASH_PLUS" reach TranslateString
        /// verbatim. No case folding or separator rewriting happens in this class.
        /// </summary>
        public static string Challenges_GO_DASH_PLUSField {
            get { return "Challenges_GO_DASH_PLUS"; }
        }

        /// <summary>
        /// Two reads of Challenges_GO_DASH_PLUS make two TranslateString calls. A caller that needs
        /// one fixed value across a screen must keep the returned string itself.
        /// </summary>
        public static string Challenges_GO_DASH_PLUS {
            get { return TranslateString(Challenges_GO_DASH_PLUSField); }
        }

        /// <summary>
        /// Members appear in ordinal order of their keys, comparing UTF-16 code units. Uppercase
        /// letters (0x41–0x5A) come before '_' (0x5F), which comes before lowercase letters
        /// (0x61–0x7A). Inserting a new pair at its ordinal position keeps this order.
        /// </summary>
        public static string Challenges_TooltipClaimTextField {
            get { return "Challenges_TooltipClaimText"; }
        }

        /// <summary>
        /// Worked order: Challenges_TooltipClaimText precedes
        /// Challenges_Tooltip_WolfHero_Description because, after the shared "Challenges_Tooltip",
        /// 'C' (0x43) is below '_' (0x5F).
        /// </summary>
        public static string Challenges_TooltipClaimText {
            get { return TranslateString(Challenges_TooltipClaimTextField); }
        }

        public static string Challenges_TooltipCurrentDashTextField {
            get { return "Challenges_TooltipCurrentDashText"; }
        }

        /// <summary>
        /// Every pair is self-contained: no other member reads
        /// Challenges_TooltipCurrentDashTextField, so removing this pair affects only callers of
        /// these two names.
        /// </summary>
        public static string Challenges_TooltipCurrentDashText {
            get { return TranslateString(Challenges_TooltipCurrentDashTextField); }
        }

        public static string Challenges_TooltipDashingTextField {
            get { return "Challenges_TooltipDashingText"; }
        }

        /// <summary>
        /// Like every translated getter here, this one takes no arguments. Nothing but the key
        /// "Challenges_TooltipDashingText" is passed to TranslateString.
        /// </summary>
        public static string Challenges_TooltipDashingText {
            get { return TranslateString(Challenges_TooltipDashingTextField); }
        }

        public static string Challenges_TooltipFirstDashTextField {
            get { return "Challenges_TooltipFirstDashText"; }
        }

        /// <summary>
        /// "FirstDash" sorts after "Dashing" and "CurrentDash" because 'F' (0x46) is above 'C' and
        /// 'D' in ordinal comparison.
        /// </summary>
        public static string Challenges_TooltipFirstDashText {
            get { return TranslateString(Challenges_TooltipFirstDashTextField); }
        }

        /// <summary>
        /// The WolfHero description and name use two separate keys under one prefix. "Description"
        /// precedes "Name" because 'D' (0x44) is below 'N' (0x4E).
        /// </summary>
        public static string Challenges_Tooltip_WolfHero_DescriptionField {
            get { return "Challenges_Tooltip_WolfHero_Description"; }
        }

        public static string Challenges_Tooltip_WolfHero_Description {
            get { return TranslateString(Challenges_Tooltip_WolfHero_DescriptionField); }
        }

        public static string Challenges_Tooltip_WolfHero_NameField {
            get { return "Challenges_Tooltip_WolfHero_Name"; }
        }

        /// <summary>
        /// TranslateString(Challenges_Tooltip_WolfHero_NameField) resolves to
        /// TranslateString("Challenges_Tooltip_WolfHero_Name"). The argument is fixed at the
        /// literal above.
        /// </summary>
        public static string Challenges_Tooltip_WolfHero_Name {
            get { return TranslateString(Challenges_Tooltip_WolfHero_NameField); }
        }

        /// <summary>
        /// ConnectionLost and Error are two distinct keys, so the two outcomes can be given
        /// different text. Nothing in this class decides which outcome applies.
        /// </summary>
        public static string ChestCycleFinishCollectingConnectionLostField {
            get { return "ChestCycleFinishCollectingConnectionLost"; }
        }

        public static string ChestCycleFinishCollectingConnectionLost {
            get { return TranslateString(ChestCycleFinishCollectingConnectionLostField); }
        }

        public static string ChestCycleFinishCollectingErrorField {
            get { return "ChestCycleFinishCollectingError"; }
        }

        /// <summary>
        /// "Error" follows "ConnectionLost" because 'E' (0x45) is above 'C' (0x43) after the shared
        /// prefix "ChestCycleFinishCollecting".
        /// </summary>
        public static string ChestCycleFinishCollectingError {
            get { return TranslateString(ChestCycleFinishCollectingErrorField); }
        }

        /// <summary>
        /// Separate keys exist for one day ("DayLeft") and several days ("DaysLeft"). No plural
        /// choice is made here, so a caller holding a day count picks the property itself.
        /// </summary>
        public static string ClanBannerTimerDayLeftField {
            get { return "ClanBannerTimerDayLeft"; }
        }

        public static string ClanBannerTimerDayLeft {
            get { return TranslateString(ClanBannerTimerDayLeftField); }
        }

        public static string ClanBannerTimerDaysLeftField {
            get { return "ClanBannerTimerDaysLeft"; }
        }

        /// <summary>
        /// Ordinal order puts ClanBannerTimerDayLeft before ClanBannerTimerDaysLeft: 'L' (0x4C) is
        /// below 's' (0x73).
        /// </summary>
        public static string ClanBannerTimerDaysLeft {
            get { return TranslateString(ClanBannerTimerDaysLeftField); }
        }

        public static string ClanBannerTimerTimeLeftField {
            get { return "ClanBannerTimerTimeLeft"; }
        }

        /// <summary>
        /// The getter passes no time value to TranslateString, so whatever time figure accompanies
        /// this text has to come from outside this property.
        /// </summary>
        public static string ClanBannerTimerTimeLeft {
            get { return TranslateString(ClanBannerTimerTimeLeftField); }
        }

        /// <summary>
        /// Year and Years form another singular/plural pair. A string that is a prefix of another
        /// sorts first, so "ClanBirthdayBannerYear" comes before "ClanBirthdayBannerYears".
        /// </summary>
        public static string ClanBirthdayBannerYearField {
            get { return "ClanBirthdayBannerYear"; }
        }

        public static string ClanBirthdayBannerYear {
            get { return TranslateString(ClanBirthdayBannerYearField); }
        }

        public static string ClanBirthdayBannerYearsField {
            get { return "ClanBirthdayBannerYears"; }
        }

        /// <summary>
        /// As with the other plural keys, reading ClanBirthdayBannerYears never consults a count,
        /// so the same key is sent whatever number the caller displays.
        /// </summary>
        public static string ClanBirthdayBannerYears {
            get { return TranslateString(ClanBirthdayBannerYearsField); }
        }

        /// <summary>
        /// "ClanCancel" follows "ClanBirthday" because 'C' (0x43) is above 'B' (0x42) at the fifth
        /// character.
        /// </summary>
        public static string ClanCancelJoinBtnTextField {
            get { return "ClanCancelJoinBtnText"; }
        }

        public static string ClanCancelJoinBtnText {
            get { return TranslateString(ClanCancelJoinBtnTextField); }
        }

        /// <summary>
        /// The whole literal, however long, is passed unchanged to TranslateString. This getter
        /// does no trimming or truncating.
        /// </summary>
        public static string ClanChallengesArenaRewardAddedToYourBalanceTextField {
            get { return "ClanChallengesArenaRewardAddedToYourBalanceText"; }
        }

        public static string ClanChallengesArenaRewardAddedToYourBalanceText {
            get { return TranslateString(ClanChallengesArenaRewardAddedToYourBalanceTextField); }
        }

        /// <summary>
        /// "YourReward" follows "RewardAdded" because 'Y' (0x59) is above 'R' (0x52) after
        /// "ClanChallengesArena".
        /// </summary>
        public static string ClanChallengesArenaYourRewardTextField {
            get { return "ClanChallengesArenaYourRewardText"; }
        }

        public static string ClanChallengesArenaYourRewardText {
            get { return TranslateString(ClanChallengesArenaYourRewardTextField); }
        }

        /// <summary>
        /// Four ClanChestsEligibilityTimer keys follow. The bare "ClanChestsEligibilityTimer" comes
        /// first because it is a prefix of the other three.
        /// </summary>
        public static string ClanChestsEligibilityTimerField {
            get { return "ClanChestsEligibilityTimer"; }
        }

        public static string ClanChestsEligibilityTimer {
            get { return TranslateString(ClanChestsEligibilityTimerField); }
        }

        /// <summary>
        /// "End" precedes "PluralDays" because 'E' (0x45) is below 'P' (0x50), and "PluralDays"
        /// precedes "SingularDay" because 'P' is below 'S' (0x53).
        /// </summary>
        public static string ClanChestsEligibilityTimerEndField {
            get { return "ClanChestsEligibilityTimerEnd"; }
        }

        public static string ClanChestsEligibilityTimerEnd {
            get { return TranslateString(ClanChestsEligibilityTimerEndField); }
        }

        public static string ClanChestsEligibilityTimerPluralDaysField {
            get { return "ClanChestsEligibilityTimerPluralDays"; }
        }

        /// <summary>
        /// Plural and singular wordings have separate keys, as with the banner timers. Which one is
        /// read depends only on the property the caller names.
        /// </summary>
        public static string ClanChestsEligibilityTimerPluralDays {
            get { return TranslateString(ClanChestsEligibilityTimerPluralDaysField); }
        }

        public static string ClanChestsEligibilityTimerSingularDayField {
            get { return "ClanChestsEligibilityTimerSingularDay"; }
        }

        public static string ClanChestsEligibilityTimerSingularDay {
            get { return TranslateString(ClanChestsEligibilityTimerSingularDayField); }
        }

        /// <summary>
        /// The Lobby key sorts between the Eligibility keys and the Timer keys: 'E' &lt; 'L' &lt;
        /// 'T' at the eleventh character.
        /// </summary>
        public static string ClanChestsLobbyTimerEndField {
            get { return "ClanChestsLobbyTimerEnd"; }
        }

        public static string ClanChestsLobbyTimerEnd {
            get { return TranslateString(ClanChestsLobbyTimerEndField); }
        }

        /// <summary>
        /// Eligible and NotEligible each have a parallel triple of keys (plural days, singular day,
        /// time). The Eligible set sorts first because 'E' (0x45) is below 'N' (0x4E).
        /// </summary>
        public static string ClanChestsTimerEligiblePluralDaysField {
            get { return "ClanChestsTimerEligiblePluralDays"; }
        }

        public static string ClanChestsTimerEligiblePluralDays {
            get { return TranslateString(ClanChestsTimerEligiblePluralDaysField); }
        }

        public static string ClanChestsTimerEligibleSingularDayField {
            get { return "ClanChestsTimerEligibleSingularDay"; }
        }

        public static string ClanChestsTimerEligibleSingularDay {
            get { return TranslateString(ClanChestsTimerEligibleSingularDayField); }
        }

        public static string ClanChestsTimerEligibleTimeField {
            get { return "ClanChestsTimerEligibleTime"; }
        }

        /// <summary>
        /// Editing a key in the Eligible triple leaves the NotEligible triple untouched; the two
        /// sets share no members.
        /// </summary>
        public static string ClanChestsTimerEligibleTime {
            get { return TranslateString(ClanChestsTimerEligibleTimeField); }
        }

        /// <summary>
        /// Inside each triple the order is PluralDays, SingularDay, Time, because 'P' (0x50) &lt;
        /// 'S' (0x53) &lt; 'T' (0x54).
        /// </summary>
        public static string ClanChestsTimerNotEligiblePluralDaysLeftField {
            get { return "ClanChestsTimerNotEligiblePluralDaysLeft"; }
        }

        public static string ClanChestsTimerNotEligiblePluralDaysLeft {
            get { return TranslateString(ClanChestsTimerNotEligiblePluralDaysLeftField); }
        }

        public static string ClanChestsTimerNotEligibleSingularDayLeftField {
            get { return "ClanChestsTimerNotEligibleSingularDayLeft"; }
        }

        public static string ClanChestsTimerNotEligibleSingularDayLeft {
            get { return TranslateString(ClanChestsTimerNotEligibleSingularDayLeftField); }
        }

        public static string ClanChestsTimerNotEligibleTimeLeftField {
            get { return "ClanChestsTimerNotEligibleTimeLeft"; }
        }

        /// <summary>
        /// Reading ClanChestsTimerNotEligibleTimeLeft calls
        /// TranslateString("ClanChestsTimerNotEligibleTimeLeft") on every read. No result is held
        /// between calls.
        /// </summary>
        public static string ClanChestsTimerNotEligibleTimeLeft {
            get { return TranslateString(ClanChestsTimerNotEligibleTimeLeftField); }
        }

        /// <summary>
        /// The Field properties are public, so code that needs the raw key
        /// "ClanFinishWinPopupChestName" rather than its translation can read this property
        /// directly.
        /// </summary>
        public static string ClanFinishWinPopupChestNameField {
            get { return "ClanFinishWinPopupChestName"; }
        }

        public static string ClanFinishWinPopupChestName {
            get { return TranslateString(ClanFinishWinPopupChestNameField); }
        }

        public static string ClanInviteBtnTextField {
            get { return "ClanInviteBtnText"; }
        }

        public static string ClanInviteBtnText {
            get { return TranslateString(ClanInviteBtnTextField); }
        }

        /// <summary>
        /// The literal matches the property name exactly, spelling included. Renaming only the
        /// property keeps the key, while editing only the literal changes what TranslateString
        /// receives.
        /// </summary>
        public static string ClanKickOutMemebrTextField {
            get { return "ClanKickOutMemebrText"; }
        }

        public static string ClanKickOutMemebrText {
            get { return TranslateString(ClanKickOutMemebrTextField); }
        }

        /// <summary>
        /// "ClanLeaguePoints" precedes "ClanLeave" because 'g' (0x67) is below 'v' (0x76) at the
        /// eighth character.
        /// </summary>
        public static string ClanLeaguePointsDefaultTextField {
            get { return "ClanLeaguePointsDefaultText"; }
        }

        public static string ClanLeaguePointsDefaultText {
            get { return TranslateString(ClanLeaguePointsDefaultTextField); }
        }

        public static string ClanLeaveAreYouSureTextField {
            get { return "ClanLeaveAreYouSureText"; }
        }

        public static string ClanLeaveAreYouSureText {
            get { return TranslateString(ClanLeaveAreYouSureTextField); }
        }

        public static string ClanNotFoundErrorTextField {
            get { return "ClanNotFoundErrorText"; }
        }

        public static string ClanNotFoundErrorText {
            get { return TranslateString(ClanNotFoundErrorTextField); }
        }

        /// <summary>
        /// Private and public join buttons use separate keys. "Private" sorts before "Public"
        /// because 'i' (0x69) is below 'u' (0x75).
        /// </summary>
        public static string ClanPrivateJoinBtnTextField {
            get { return "ClanPrivateJoinBtnText"; }
        }

        public static string ClanPrivateJoinBtnText {
            get { return TranslateString(ClanPrivateJoinBtnTextField); }
        }

        public static string ClanPublicJoinBtnTextField {
            get { return "ClanPublicJoinBtnText"; }
        }

        public static string ClanPublicJoinBtnText {
            get { return TranslateString(ClanPublicJoinBtnTextField); }
        }

        /// <summary>
        /// Subject and body of the sharing text come from two keys, "ClanSharingLinkSubject" and
        /// "ClanSharingLinkText", each translated on its own.
        /// </summary>
        public static string ClanSharingLinkSubjectField {
            get { return "ClanSharingLinkSubject"; }
        }

        public static string ClanSharingLinkSubject {
            get { return TranslateString(ClanSharingLinkSubjectField); }
        }

        public static string ClanSharingLinkTextField {
            get { return "ClanSharingLinkText"; }
        }

        public static string ClanSharingLinkText {
            get { return TranslateString(ClanSharingLinkTextField); }
        }

        /// <summary>
        /// "ClanSku" falls between "ClanSharing" and "ClanStatus" because 'h' (0x68) &lt; 'k'
        /// (0x6B) &lt; 't' (0x74) at the sixth character.
        /// </summary>
        public static string ClanSkuItemPackTextField {
            get { return "ClanSkuItemPackText"; }
        }

        public static string ClanSkuItemPackText {
            get { return TranslateString(ClanSkuItemPackTextField); }
        }

        public static string ClanStatusPopupGoToClanField {
            get { return "ClanStatusPopupGoToClan"; }
        }

        public static string ClanStatusPopupGoToClan {
            get { return TranslateString(ClanStatusPopupGoToClanField); }
        }

        /// <summary>
        /// "Ok" follows "GoToClan" because 'O' (0x4F) is above 'G' (0x47) after "ClanStatusPopup".
        /// </summary>
        public static string ClanStatusPopupOkField {
            get { return "ClanStatusPopupOk"; }
        }

        public static string ClanStatusPopupOk {
            get { return TranslateString(ClanStatusPopupOkField); }
        }

        /// <summary>
        /// ClanTierStatusErrorText comes before the Clan_ keys because 'T' (0x54) is below '_'
        /// (0x5F) at the fifth character.
        /// </summary>
        public static string ClanTierStatusErrorTextField {
            get { return "ClanTierStatusErrorText"; }
        }

        public static string ClanTierStatusErrorText {
            get { return TranslateString(ClanTierStatusErrorTextField); }
        }

        /// <summary>
        /// Eight Clan_Searching_ keys follow: Join, Members, MinStatus, NotFound, PrivateCrew,
        /// PublicCrew, Refresh, Search. Each is translated independently.
        /// </summary>
        public static string Clan_Searching_JoinField {
            get { return "Clan_Searching_Join"; }
        }

        public static string Clan_Searching_Join {
            get { return TranslateString(Clan_Searching_JoinField); }
        }

        public static string Clan_Searching_MembersField {
            get { return "Clan_Searching_Members"; }
        }

        public static string Clan_Searching_Members {
            get { return TranslateString(Clan_Searching_MembersField); }
        }

        /// <summary>
        /// "MinStatus" follows "Members" because 'i' (0x69) is above 'e' (0x65) at the second
        /// character of the suffix.
        /// </summary>
        public static string Clan_Searching_MinStatusField {
            get { return "Clan_Searching_MinStatus"; }
        }

        public static string Clan_Searching_MinStatus {
            get { return TranslateString(Clan_Searching_MinStatusField); }
        }

        public static string Clan_Searching_NotFoundField {
            get { return "Clan_Searching_NotFound"; }
        }

        public static string Clan_Searching_NotFound {
            get { return TranslateString(Clan_Searching_NotFoundField); }
        }

        public static string Clan_Searching_PrivateCrewField {
            get { return "Clan_Searching_PrivateCrew"; }
        }

        public static string Clan_Searching_PrivateCrew {
            get { return TranslateString(Clan_Searching_PrivateCrewField); }
        }

        /// <summary>
        /// Trace: Clan_Searching_PublicCrew reads Clan_Searching_PublicCrewField, giving
        /// "Clan_Searching_PublicCrew", and returns TranslateString of that value.
        /// </summary>
        public static string Clan_Searching_PublicCrewField {
            get { return "Clan_Searching_PublicCrew"; }
        }

        public static string Clan_Searching_PublicCrew {
            get { return TranslateString(Clan_Searching_PublicCrewField); }
        }

        public static string Clan_Searching_RefreshField {
            get { return "Clan_Searching_Refresh"; }
        }

        public static string Clan_Searching_Refresh {
            get { return TranslateString(Clan_Searching_RefreshField); }
        }

        public static string Clan_Searching_SearchField {
            get { return "Clan_Searching_Search"; }
        }

        public static string Clan_Searching_Search {
            get { return TranslateString(Clan_Searching_SearchField); }
        }

        /// <summary>
        /// Nine Clan_Welcome_ keys follow, from Bonuses to WithFriends. They sort after every
        /// Clan_Searching_ key because 'W' (0x57) is above 'S' (0x53).
        /// </summary>
        public static string Clan_Welcome_BonusesField {
            get { return "Clan_Welcome_Bonuses"; }
        }

        public static string Clan_Welcome_Bonuses {
            get { return TranslateString(Clan_Welcome_BonusesField); }
        }

        public static string Clan_Welcome_ConnectField {
            get { return "Clan_Welcome_Connect"; }
        }

        public static string Clan_Welcome_Connect {
            get { return TranslateString(Clan_Welcome_ConnectField); }
        }

        /// <summary>
        /// "CreateClan" follows "Connect" because 'r' (0x72) is above 'o' (0x6F) at the second
        /// character.
        /// </summary>
        public static string Clan_Welcome_CreateClanField {
            get { return "Clan_Welcome_CreateClan"; }
        }

        public static string Clan_Welcome_CreateClan {
            get { return TranslateString(Clan_Welcome_CreateClanField); }
        }

        public static string Clan_Welcome_EnjoyField {
            get { return "Clan_Welcome_Enjoy"; }
        }

        public static string Clan_Welcome_Enjoy {
            get { return TranslateString(Clan_Welcome_EnjoyField); }
        }

        public static string Clan_Welcome_FindClanField {
            get { return "Clan_Welcome_FindClan"; }
        }

        public static string Clan_Welcome_FindClan {
            get { return TranslateString(Clan_Welcome_FindClanField); }
        }

        public static string Clan_Welcome_PrizesField {
            get { return "Clan_Welcome_Prizes"; }
        }

        public static string Clan_Welcome_Prizes {
            get { return TranslateString(Clan_Welcome_PrizesField); }
        }

        public static string Clan_Welcome_QuickJoinField {
            get { return "Clan_Welcome_QuickJoin"; }
        }

        public static string Clan_Welcome_QuickJoin {
            get { return TranslateString(Clan_Welcome_QuickJoinField); }
        }

        /// <summary>
        /// "WinBigger" precedes "WithFriends" because 'n' (0x6E) is below 't' (0x74) at the third
        /// character.
        /// </summary>
        public static string Clan_Welcome_WinBiggerField {
            get { return "Clan_Welcome_WinBigger"; }
        }

        public static string Clan_Welcome_WinBigger {
            get { return TranslateString(Clan_Welcome_WinBiggerField); }
        }

        public static string Clan_Welcome_WithFriendsField {
            get { return "Clan_Welcome_WithFriends"; }
        }

        public static string Clan_Welcome_WithFriends {
            get { return TranslateString(Clan_Welcome_WithFriendsField); }
        }

        /// <summary>
        /// The ClansTournaments keys come after every Clan_ key because the underscore (0x5F) is
        /// below 's' (0x73) at the fifth character.
        /// </summary>
        public static string ClansTournamentsMachineWidgetNotificationNonWinnerSubTitleField {
            get { return "ClansTournamentsMachineWidgetNotificationNonWinnerSubTitle"; }
        }

        public static string ClansTournamentsMachineWidgetNotificationNonWinnerSubTitle {
            get { return TranslateString(ClansTournamentsMachineWidgetNotificationNonWinnerSubTitleField); }
        }

        /// <summary>
        /// The non-winner subtitle and title are separate keys. "SubTitle" precedes "Title" because
        /// 'S' (0x53) is below 'T' (0x54).
        /// </summary>
        public static string ClansTournamentsMachineWidgetNotificationNonWinnerTitleField {
            get { return "ClansTournamentsMachineWidgetNotificationNonWinnerTitle"; }
        }

        public static string ClansTournamentsMachineWidgetNotificationNonWinnerTitle {
            get { return TranslateString(ClansTournamentsMachineWidgetNotificationNonWinnerTitleField); }
        }

        public static string ClansTournamentsWinButtonNameTextField {
            get { return "ClansTournamentsWinButtonNameText"; }
        }

        public static string ClansTournamentsWinButtonNameText {
            get { return TranslateString(ClansTournamentsWinButtonNameTextField); }
        }

        public static string ClansTournamentsWinRewardDescriptionTextField {
            get { return "ClansTournamentsWinRewardDescriptionText"; }
        }

        public static string ClansTournamentsWinRewardDescriptionText {
            get { return TranslateString(ClansTournamentsWinRewardDescriptionTextField); }
        }

        /// <summary>
        /// ForOther and ForWinner give distinct subtitle keys. Nothing here checks who won, so the
        /// caller chooses which property to read.
        /// </summary>
        public static string ClansTournamentsWinSubTitleForOtherField {
            get { return "ClansTournamentsWinSubTitleForOther"; }
        }

        public static string ClansTournamentsWinSubTitleForOther {
            get { return TranslateString(ClansTournamentsWinSubTitleForOtherField); }
        }

        public static string ClansTournamentsWinSubTitleForWinnerField {
            get { return "ClansTournamentsWinSubTitleForWinner"; }
        }

        public static string ClansTournamentsWinSubTitleForWinner {
            get { return TranslateString(ClansTournamentsWinSubTitleForWinnerField); }
        }

        public static string ClansTournamentsWinTitleTextField {
            get { return "ClansTournamentsWinTitleText"; }
        }

        public static string ClansTournamentsWinTitleText {
            get { return TranslateString(ClansTournamentsWinTitleTextField); }
        }

        /// <summary>
        /// "ClubArena" follows "ClansTournaments" because 'u' (0x75) is above 'a' (0x61) at the
        /// third character.
        /// </summary>
        public static string ClubArenaSpecialBonusRuleTextField {
            get { return "ClubArenaSpecialBonusRuleText"; }
        }

        public static string ClubArenaSpecialBonusRuleText {
            get { return TranslateString(ClubArenaSpecialBonusRuleTextField); }
        }

        /// <summary>
        /// CoinSymbol precedes Coins because 'S' (0x53) is below 's' (0x73). Ordinal comparison
        /// does not treat the two letters as equal.
        /// </summary>
        public static string CoinSymbolField {
            get { return "CoinSymbol"; }
        }

        public static string CoinSymbol {
            get { return TranslateString(CoinSymbolField); }
        }

        /// <summary>
        /// Coins, Coins_firstLetterUpper and Coins_upper are three separate keys. This class
        /// applies no ToUpper or other case change, so any difference in casing comes from what
        /// TranslateString returns for each key.
        /// </summary>
        public static string CoinsField {
            get { return "Coins"; }
        }

        public static string Coins {
            get { return TranslateString(CoinsField); }
        }

        public static string CoinsAmountTextField {
            get { return "CoinsAmountText"; }
        }

        public static string CoinsAmountText {
            get { return TranslateString(CoinsAmountTextField); }
        }

        /// <summary>
        /// "CoinsAmountTextSimple" sorts directly after "CoinsAmountText" because the shorter key
        /// is its prefix.
        /// </summary>
        public static string CoinsAmountTextSimpleField {
            get { return "CoinsAmountTextSimple"; }
        }

        public static string CoinsAmountTextSimple {
            get { return TranslateString(CoinsAmountTextSimpleField); }
        }

        /// <summary>
        /// The returned string is not passed to string.Format or given any arguments here. Whatever
        /// formatting it needs is applied to the value after this getter returns.
        /// </summary>
        public static string CoinsBalanceFormatField {
            get { return "CoinsBalanceFormat"; }
        }

        public static string CoinsBalanceFormat {
            get { return TranslateString(CoinsBalanceFormatField); }
        }

        public static string CoinsInGiftsSectionTextField {
            get { return "CoinsInGiftsSectionText"; }
        }

        public static string CoinsInGiftsSectionText {
            get { return TranslateString(CoinsInGiftsSectionTextField); }
        }

        /// <summary>
        /// The key is used as an opaque literal and is not split or parsed. "CoinsNoEMark" is
        /// passed to TranslateString whole.
        /// </summary>
        public static string CoinsNoEMarkField {
            get { return "CoinsNoEMark"; }
        }

        public static string CoinsNoEMark {
            get { return TranslateString(CoinsNoEMarkField); }
        }

        public static string Coins_firstLetterUpperField {
            get { return "Coins_firstLetterUpper"; }
        }

        public static string Coins_firstLetterUpper {
            get { return TranslateString(Coins_firstLetterUpperField); }
        }

        /// <summary>
        /// "Coins_firstLetterUpper" precedes "Coins_upper" because 'f' (0x66) is below 'u' (0x75).
        /// </summary>
        public static string Coins_upperField {
            get { return "Coins_upper"; }
        }

        public static string Coins_upper {
            get { return TranslateString(Coins_upperField); }
        }

        public static string CollectFreeGiftsFromFriendsDailyField {
            get { return "CollectFreeGiftsFromFriendsDaily"; }
        }

        public static string CollectFreeGiftsFromFriendsDaily {
            get { return TranslateString(CollectFreeGiftsFromFriendsDailyField); }
        }

        /// <summary>
        /// CollectGiftCard precedes the Collectibles keys because 'G' (0x47) is below 'i' (0x69) at
        /// the eighth character.
        /// </summary>
        public static string CollectGiftCardField {
            get { return "CollectGiftCard"; }
        }

        public static string CollectGiftCard {
            get { return TranslateString(CollectGiftCardField); }
        }

        /// <summary>
        /// Ace, Archived and Golden cards each have a CannotBeAsked/CannotBeSent pair of keys. In
        /// each pair "Asked" comes first because 'A' (0x41) is below 'S' (0x53).
        /// </summary>
        public static string CollectiblesAceCardCannotBeAskedField {
            get { return "CollectiblesAceCardCannotBeAsked"; }
        }

        public static string CollectiblesAceCardCannotBeAsked {
            get { return TranslateString(CollectiblesAceCardCannotBeAskedField); }
        }

        public static string CollectiblesAceCardCannotBeSentField {
            get { return "CollectiblesAceCardCannotBeSent"; }
        }

        public static string CollectiblesAceCardCannotBeSent {
            get { return TranslateString(CollectiblesAceCardCannotBeSentField); }
        }

        public static string CollectiblesAceCardNotificationReachLevelField {
            get { return "CollectiblesAceCardNotificationReachLevel"; }
        }

        public static string CollectiblesAceCardNotificationReachLevel {
            get { return TranslateString(CollectiblesAceCardNotificationReachLevelField); }
        }

        /// <summary>
        /// "PrizeClubPoints" precedes "PrizeCoins" because 'l' (0x6C) is below 'o' (0x6F) at the
        /// second character of the suffix.
        /// </summary>
        public static string CollectiblesAceGameViewPrizeClubPointsField {
            get { return "CollectiblesAceGameViewPrizeClubPoints"; }
        }

        public static string CollectiblesAceGameViewPrizeClubPoints {
            get { return TranslateString(CollectiblesAceGameViewPrizeClubPointsField); }
        }

        public static string CollectiblesAceGameViewPrizeCoinsField {
            get { return "CollectiblesAceGameViewPrizeCoins"; }
        }

        public static string CollectiblesAceGameViewPrizeCoins {
            get { return TranslateString(CollectiblesAceGameViewPrizeCoinsField); }
        }

        /// <summary>
        /// This key is spelled exactly as the property, and it is a different key from
        /// "CollectiblesHowToTitle", so editing one literal never affects the other.
        /// </summary>
        public static string CollectiblesAceHowToTittleField {
            get { return "CollectiblesAceHowToTittle"; }
        }

        public static string CollectiblesAceHowToTittle {
            get { return TranslateString(CollectiblesAceHowToTittleField); }
        }

        public static string CollectiblesAlbumCompleteBrandedTxtField {
            get { return "CollectiblesAlbumCompleteBrandedTxt"; }
        }

        public static string CollectiblesAlbumCompleteBrandedTxt {
            get { return TranslateString(CollectiblesAlbumCompleteBrandedTxtField); }
        }

        /// <summary>
        /// "CompleteBrandedTxt" precedes "Complete_Bonus_Collect_Error" because 'B' (0x42) is below
        /// '_' (0x5F).
        /// </summary>
        public static string CollectiblesAlbumComplete_Bonus_Collect_ErrorField {
            get { return "CollectiblesAlbumComplete_Bonus_Collect_Error"; }
        }

        public static string CollectiblesAlbumComplete_Bonus_Collect_Error {
            get { return TranslateString(CollectiblesAlbumComplete_Bonus_Collect_ErrorField); }
        }

        public static string CollectiblesAlbumExpiredEndField {
            get { return "CollectiblesAlbumExpiredEnd"; }
        }

        public static string CollectiblesAlbumExpiredEnd {
            get { return TranslateString(CollectiblesAlbumExpiredEndField); }
        }

        /// <summary>
        /// Days and hours use separate keys. The getter carries no duration, so the key alone
        /// selects the wording requested.
        /// </summary>
        public static string CollectiblesAlbumExpiredInDaysField {
            get { return "CollectiblesAlbumExpiredInDays"; }
        }

        public static string CollectiblesAlbumExpiredInDays {
            get { return TranslateString(CollectiblesAlbumExpiredInDaysField); }
        }

        public static string CollectiblesAlbumExpiredInHoursField {
            get { return "CollectiblesAlbumExpiredInHours"; }
        }

        public static string CollectiblesAlbumExpiredInHours {
            get { return TranslateString(CollectiblesAlbumExpiredInHoursField); }
        }

        /// <summary>
        /// Six CollectiblesAlbum_Timer_ keys follow in the order Day, DayOnly, Days, DaysOnly,
        /// Time, TimeOnly. "DayOnly" precedes "Days" because 'O' (0x4F) is below 's' (0x73).
        /// </summary>
        public static string CollectiblesAlbum_Timer_DayField {
            get { return "CollectiblesAlbum_Timer_Day"; }
        }

        public static string CollectiblesAlbum_Timer_Day {
            get { return TranslateString(CollectiblesAlbum_Timer_DayField); }
        }

        public static string CollectiblesAlbum_Timer_DayOnlyField {
            get { return "CollectiblesAlbum_Timer_DayOnly"; }
        }

        public static string CollectiblesAlbum_Timer_DayOnly {
            get { return TranslateString(CollectiblesAlbum_Timer_DayOnlyField); }
        }

        public static string CollectiblesAlbum_Timer_DaysField {
            get { return "CollectiblesAlbum_Timer_Days"; }
        }

        public static string CollectiblesAlbum_Timer_Days {
            get { return TranslateString(CollectiblesAlbum_Timer_DaysField); }
        }

        public static string CollectiblesAlbum_Timer_DaysOnlyField {
            get { return "CollectiblesAlbum_Timer_DaysOnly"; }
        }

        public static string CollectiblesAlbum_Timer_DaysOnly {
            get { return TranslateString(CollectiblesAlbum_Timer_DaysOnlyField); }
        }

        public static string CollectiblesAlbum_Timer_TimeField {
            get { return "CollectiblesAlbum_Timer_Time"; }
        }

        /// <summary>
        /// "Time" precedes "TimeOnly" because a key that is a prefix of another sorts first.
        /// </summary>
        public static string CollectiblesAlbum_Timer_Time {
            get { return TranslateString(CollectiblesAlbum_Timer_TimeField); }
        }

        public static string CollectiblesAlbum_Timer_TimeOnlyField {
            get { return "CollectiblesAlbum_Timer_TimeOnly"; }
        }

        public static string CollectiblesAlbum_Timer_TimeOnly {
            get { return TranslateString(CollectiblesAlbum_Timer_TimeOnlyField); }
        }

        /// <summary>
        /// "Archived" follows "Album" because 'r' (0x72) is above 'l' (0x6C), and precedes
        /// "AskCard" because 'r' is below 's' (0x73).
        /// </summary>
        public static string CollectiblesArchivedCardCannotBeAskedField {
            get { return "CollectiblesArchivedCardCannotBeAsked"; }
        }

        public static string CollectiblesArchivedCardCannotBeAsked {
            get { return TranslateString(CollectiblesArchivedCardCannotBeAskedField); }
        }

        public static string CollectiblesArchivedCardCannotBeSentField {
            get { return "CollectiblesArchivedCardCannotBeSent"; }
        }

        public static string CollectiblesArchivedCardCannotBeSent {
            get { return TranslateString(CollectiblesArchivedCardCannotBeSentField); }
        }

        public static string CollectiblesAskCardSharingField {
            get { return "CollectiblesAskCardSharing"; }
        }

        public static string CollectiblesAskCardSharing {
            get { return TranslateString(CollectiblesAskCardSharingField); }
        }

        /// <summary>
        /// The sharing text and its title are separate keys. The title key sorts second because it
        /// extends the shorter key.
        /// </summary>
        public static string CollectiblesAskCardSharingTitleField {
            get { return "CollectiblesAskCardSharingTitle"; }
        }

        public static string CollectiblesAskCardSharingTitle {
            get { return TranslateString(CollectiblesAskCardSharingTitleField); }
        }

        public static string CollectiblesBadgeMinOfField {
            get { return "CollectiblesBadgeMinOf"; }
        }

        public static string CollectiblesBadgeMinOf {
            get { return TranslateString(CollectiblesBadgeMinOfField); }
        }

        /// <summary>
        /// The "An" variants are distinct keys from the plain ones. This class does not choose
        /// between them; the caller names the property it wants.
        /// </summary>
        public static string CollectiblesCardCannotBeAskedField {
            get { return "CollectiblesCardCannotBeAsked"; }
        }

        public static string CollectiblesCardCannotBeAsked {
            get { return TranslateString(CollectiblesCardCannotBeAskedField); }
        }

        public static string CollectiblesCardCannotBeAskedAnField {
            get { return "CollectiblesCardCannotBeAskedAn"; }
        }

        public static string CollectiblesCardCannotBeAskedAn {
            get { return TranslateString(CollectiblesCardCannotBeAskedAnField); }
        }

        public static string CollectiblesCardCannotBeTradedField {
            get { return "CollectiblesCardCannotBeTraded"; }
        }

        public static string CollectiblesCardCannotBeTraded {
            get { return TranslateString(CollectiblesCardCannotBeTradedField); }
        }

        public static string CollectiblesCardCannotBeTradedAnField {
            get { return "CollectiblesCardCannotBeTradedAn"; }
        }

        public static string CollectiblesCardCannotBeTradedAn {
            get { return TranslateString(CollectiblesCardCannotBeTradedAnField); }
        }

        /// <summary>
        /// "CardInfoTitle" follows the CardCannotBe keys because 'I' (0x49) is above 'C' (0x43)
        /// after "CollectiblesCard".
        /// </summary>
        public static string CollectiblesCardInfoTitleField {
            get { return "CollectiblesCardInfoTitle"; }
        }

        public static string CollectiblesCardInfoTitle {
            get { return TranslateString(CollectiblesCardInfoTitleField); }
        }

        public static string CollectiblesCardNotEnoughDuplicatesField {
            get { return "CollectiblesCardNotEnoughDuplicates"; }
        }

        public static string CollectiblesCardNotEnoughDuplicates {
            get { return TranslateString(CollectiblesCardNotEnoughDuplicatesField); }
        }

        /// <summary>
        /// Album and set sharing each have a body key and a title key. The album pair sorts first
        /// because 'A' (0x41) is below 'S' (0x53).
        /// </summary>
        public static string CollectiblesFinishAlbumSharingField {
            get { return "CollectiblesFinishAlbumSharing"; }
        }

        public static string CollectiblesFinishAlbumSharing {
            get { return TranslateString(CollectiblesFinishAlbumSharingField); }
        }

        public static string CollectiblesFinishAlbumSharingTitleField {
            get { return "CollectiblesFinishAlbumSharingTitle"; }
        }

        public static string CollectiblesFinishAlbumSharingTitle {
            get { return TranslateString(CollectiblesFinishAlbumSharingTitleField); }
        }

        public static string CollectiblesFinishSetSharingField {
            get { return "CollectiblesFinishSetSharing"; }
        }

        public static string CollectiblesFinishSetSharing {
            get { return TranslateString(CollectiblesFinishSetSharingField); }
        }

        public static string CollectiblesFinishSetSharingTitleField {
            get { return "CollectiblesFinishSetSharingTitle"; }
        }

        public static string CollectiblesFinishSetSharingTitle {
            get { return TranslateString(CollectiblesFinishSetSharingTitleField); }
        }

        /// <summary>
        /// "Golden" precedes "Golder" because 'n' (0x6E) is below 'r' (0x72) at the sixth
        /// character. The Golder key stays as spelled.
        /// </summary>
        public static string CollectiblesGoldenCardCannotBeAskedField {
            get { return "CollectiblesGoldenCardCannotBeAsked"; }
        }

        public static string CollectiblesGoldenCardCannotBeAsked {
            get { return TranslateString(CollectiblesGoldenCardCannotBeAskedField); }
        }

        public static string CollectiblesGoldenCardCannotBeSentField {
            get { return "CollectiblesGoldenCardCannotBeSent"; }
        }

        public static string CollectiblesGoldenCardCannotBeSent {
            get { return TranslateString(CollectiblesGoldenCardCannotBeSentField); }
        }

        public static string CollectiblesGolderStarDiceAdditionalTextField {
            get { return "CollectiblesGolderStarDiceAdditionalText"; }
        }

        public static string CollectiblesGolderStarDiceAdditionalText {
            get { return TranslateString(CollectiblesGolderStarDiceAdditionalTextField); }
        }

        public static string CollectiblesHowToTitleField {
            get { return "CollectiblesHowToTitle"; }
        }

        public static string CollectiblesHowToTitle {
            get { return TranslateString(CollectiblesHowToTitleField); }
        }

        /// <summary>
        /// Reading CollectiblesNextAlbum calls TranslateString("CollectiblesNextAlbum"). No
        /// neighbouring key is involved in the lookup.
        /// </summary>
        public static string CollectiblesNextAlbumField {
            get { return "CollectiblesNextAlbum"; }
        }

        public static string CollectiblesNextAlbum {
            get { return TranslateString(CollectiblesNextAlbumField); }
        }

        public static string CollectiblesPreviousAlbumField {
            get { return "CollectiblesPreviousAlbum"; }
        }

        public static string CollectiblesPreviousAlbum {
            get { return TranslateString(CollectiblesPreviousAlbumField); }
        }

        /// <summary>
        /// "PrizesAlbum" follows "PreviousAlbum" because 'i' (0x69) is above 'e' (0x65) at the
        /// third character.
        /// </summary>
        public static string CollectiblesPrizesAlbumLine1Field {
            get { return "CollectiblesPrizesAlbumLine1"; }
        }

        public static string CollectiblesPrizesAlbumLine1 {
            get { return TranslateString(CollectiblesPrizesAlbumLine1Field); }
        }

        /// <summary>
        /// Returns the key "CollectiblesPrizesAlbumLine2", which sorts after "...Line1" because '2'
        /// (0x32) is above '1' (0x31). Like the other public Field properties, it gives callers the
        /// raw key without calling TranslateString.
        /// </summary>
        public static string CollectiblesPrizesAlbumLine2Field {
            get { return "CollectiblesPrizesAlbumLine2"; }
        }
    }
}
