namespace BRITEVEX.ShinyWand
{
    // The Shiny Wand feature's own event-bus events: published on InternalTopic when its screens open or the
    // albums' info arrives; the assets caching service caches the next screens' assets on them.
    public static class ShinyWandEvents
    {
        public const string InternalTopic = "SM.ShinyWand.Internal";

        public const string ReceivingPopupOpened = "ReceivingPopupOpened";

        public const string ApplyScreenOpened = "ApplyScreenOpened";

        public const string AlbumInfoReceived = "AlbumInfoReceived";
    }
}
