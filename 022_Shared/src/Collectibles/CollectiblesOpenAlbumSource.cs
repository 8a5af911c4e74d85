namespace BRITEVEX.Shared.Collectibles
{
    /// <summary>
    /// Источник перехода в альбом
    /// </summary>
    public class CollectiblesOpenAlbumSource
    {
        public string Name { get; }

        private CollectiblesOpenAlbumSource(string sourceName) => Name = sourceName;

        /// <summary>
        /// Не определен
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource Unknown = new CollectiblesOpenAlbumSource("unknown");

        /// <summary>
        /// Переход по диплинку
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource Deeplink = new CollectiblesOpenAlbumSource("deeplink");

        /// <summary>
        /// Переход из окна получения подарка
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource Gift = new CollectiblesOpenAlbumSource("gift");

        /// <summary>
        /// Переход из окна получения карт
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource CardsReceived = new CollectiblesOpenAlbumSource("cards_received_popup");

        /// <summary>
        /// Переход по кнопке в лобби
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource ArenaButton = new CollectiblesOpenAlbumSource("lobby_button");

        /// <summary>
        /// Переход из внутриигровых механик слотоняни
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource InApp = new CollectiblesOpenAlbumSource("in_app");

        /// <summary>
        /// Переход из баннера в лобби 
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource LobbyBanner = new CollectiblesOpenAlbumSource("lobby_banner");

        /// <summary>
        /// Переход в альбом при переключении между альбомами
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource SwitchBetweenAlbums = new CollectiblesOpenAlbumSource("switch_between_albums");

        public static readonly CollectiblesOpenAlbumSource HotTodayInApp = new CollectiblesOpenAlbumSource("hot_today_in_app");

        /// <summary>
        /// Переход их попапа галереи
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource Gallery = new CollectiblesOpenAlbumSource("gallery");

        /// <summary>
        /// Переход с рутового контроллера
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource RootController = new CollectiblesOpenAlbumSource("root_controller");

        /// <summary>
        /// Переход на попап новостей
        /// </summary>
        public static readonly CollectiblesOpenAlbumSource NewsFeed = new CollectiblesOpenAlbumSource("news_feed");
    }
}
