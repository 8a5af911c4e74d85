/*
 * Holds string constants for one internal topic name and three event names. Callers must use these
 * exact values.
 */
namespace BRITEVEX.ShinyWand
{
    public static class ShinyWandEvents
    {
        public const string InternalTopic = "SM.ShinyWand.Internal";

        public const string ReceivingPopupOpened = "ReceivingPopupOpened";

        public const string ApplyScreenOpened = "ApplyScreenOpened";

        public const string AlbumInfoReceived = "AlbumInfoReceived";
    }
}
