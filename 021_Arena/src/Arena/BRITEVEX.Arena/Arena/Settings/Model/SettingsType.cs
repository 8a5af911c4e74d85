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

        // The OneConnect account's row, as SettingsSetProvider names it.
        OneConnect = OneConnectUserInfo,
        // No row (SettingsSetProvider's place of the OneConnect row when OneConnect is off); value chosen: no file of the sources gives it
        None = -1
    }
}
