/*
 * Plain data holder made only of public string fields, with no logic of its own. Counts, flags and
 * identifiers are all kept as text, so any numeric or boolean meaning has to be parsed by whoever
 * reads them.
 */
namespace BRITEVEX.Shared.Utils {
    public class MigratedSettings {
        /// <summary>
        /// Every field starts as string.Empty, so a value never assigned reads as empty text rather
        /// than null.
        /// </summary>
        public string Udid = string.Empty;
        public string Guid = string.Empty;
        public string NotificationsEnabled = string.Empty;
        public string LastLoginType = string.Empty;
        public string HasSeenTournamaniaStandaloneIntroScreen = string.Empty;
        /// <summary>
        /// Counter-like values such as this one stay strings; an unparsable or empty value is the
        /// reader's concern.
        /// </summary>
        public string TriggersCount = string.Empty;
        public string CloseCount = string.Empty;
        public string AlreadyRated = string.Empty;
        public string SocialStatus = string.Empty;
        public string StatusPoints = string.Empty;
        public string SoundEnabled = string.Empty;
        public string ScreenLockDuringAutospin = string.Empty;
        public string TimesSeenPiggyBankInfoTooltip = string.Empty;
        public string LastOpenGame = string.Empty;
        public string LastOpenGameClassicRoom = string.Empty;
        public string LaunchCount = string.Empty;
        public string TimesSeenLottoPromo = string.Empty;
        public string CountOfWallSharingsMade = string.Empty;
        public string CollectedFacebookCoupons = string.Empty;
        public string HasSeenWelcomeScreen = string.Empty;
    }
}
