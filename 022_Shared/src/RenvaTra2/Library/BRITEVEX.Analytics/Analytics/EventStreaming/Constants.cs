/*
 * String constants for event stream analytics: how booleans are written as text, the funnel tags
 * that label which feature flow an event belongs to, and timer tags.
 */
namespace BRITEVEX.Analytics.EventStreaming
{
    /// <summary>
    /// Booleans go into event fields as "0" and "1", so compare against these constants rather than
    /// bool.ToString(), which yields "True" or "False".
    /// </summary>
    public static class EventStreamBoolValues
    {
        public const string False = "0";
        public const string True = "1";
    }

    /// <summary>
    /// Tag values are lowercase snake_case and some differ from their member names, e.g.
    /// AlbumBanner is "collectibles_album_banner" and ExtraBenefitBox is "extra_benefits_box", so
    /// search stored events by value, not by member name.
    /// </summary>
    public static class FunnelTag
    {
        public const string Transaction = "transaction";
        public const string LobbyBanner = "lobby_banner";
        public const string Reconnection = "reconnection";
        public const string InviteFriendsInGcp = "invite_friends_in_gcp";
        public const string DeleteMachine = "delete_machine";
        public const string Jackpot = "jackpot";
        public const string PushNotification = "push_notification";
        public const string SessionTracking = "session_tracking";
        public const string RateUsAfterBigWin = "rate_us_after_big_win";
        public const string MysteryGift = "mystery_gift";
        public const string BonusCollectionInGcp = "bonus_collection_in_gcp";
        public const string Loading = "loading";
        public const string Ftue = "ftue";
        public const string TriggeredPopup = "triggered_popup";
        public const string AppStatistic = "app_statistic";
        public const string CollectiblesReceivedCards = "collectibles_received_cards";
        public const string BottomPanelIcon = "bottom_panel_icon";
        public const string HotTodayInApp = "hot_today_in_app";
        public const string ChooseYourPromo = "choose_your_promo";
        public const string AlbumBanner = "collectibles_album_banner";
        public const string Inapps = "inapps";
        public const string ExtraBenefitBox = "extra_benefits_box";
        public const string MachineLaunch = "machine_launch";
        public const string Widgets = "widgets";
        public const string LeftSidePanels = "left_side_panels";
        public const string BottomBanner = "bottom_banner";
        public const string PaymentBanner = "payment_banner";
        public const string NewsFeed = "news_feed";
        public const string ClanLobbyBanner = "clan_lobby_banner";
    }

    /// <summary>
    /// TimerTag.Loading and FunnelTag.Loading are the same string "loading", so a plain string
    /// comparison cannot tell which class a tag came from.
    /// </summary>
    public static class TimerTag
    {
        public const string Loading = "loading";
    }
}
