/*
 * Identifies settings entries; values run 0 to 13 in declaration order, plus one alias and a
 * negative sentinel.
 */
namespace BRITEVEX.Arena.Arena.Settings.Model
{
    public enum SettingsType
    {
        UserInfo,
        Sounds,
        Vibration,
        PaymentSettings,
        GiftAfterPurchase,
        Notifications,
        InviteFriend,
        RemoveGames,
        DeleteGamesAutomatically,
        ScreenLockDuringAutoSpin,
        JackpotAnnouncements,
        OneConnectUserInfo,
        FacebookConnect,
        PersonalizedAds,
        /// <summary>
        /// Alias of OneConnectUserInfo, so both equal 11; a switch cannot list both, and ToString
        /// may print either name.
        /// </summary>
        OneConnect = OneConnectUserInfo,
        // value chosen
        None = -1
    }
}
