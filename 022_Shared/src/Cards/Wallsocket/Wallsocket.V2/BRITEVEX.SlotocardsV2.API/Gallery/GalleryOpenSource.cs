namespace BRITEVEX.SlotoCardsV2.API.Gallery
{
    /// <summary>
    /// Represents supported <see cref="IGalleryContext"/> source values.
    /// </summary>
    public enum GalleryOpenSource
    {
        Unknown,
        /// <summary>
        /// Opened from lobby.
        /// </summary>
        Lobby,
        /// <summary>
        /// Opened from archive.
        /// </summary>
        Archive,
        /// <summary>
        /// Opened from external link with relevant deep link key.
        /// </summary>
        Deeplink,
        /// <summary>
        /// Opened from gift gallery.
        /// </summary>
        Gift,
        /// <summary>
        /// Opened from CardsReceivedPopup.
        /// </summary>
        CardsReceivedPopup,
        /// <summary>
        /// Opened from HotToday banner.
        /// </summary>
        HotToday,
        /// <summary>
        /// Opened as lobby banner.
        /// </summary>
        LobbyBanner,
        /// <summary>
        /// Opened from PaymentFlow banner.
        /// </summary>
        InApp,
        /// <summary>
        /// Opened from NewsFeed.
        /// </summary>
        NewsFeed,
        /// <summary>
        /// Opened from level map.
        /// </summary>
        LevelMap,
        /// <summary>
        /// Opened from completed iteration.
        /// </summary>
        CompletedIteration
    }
}
