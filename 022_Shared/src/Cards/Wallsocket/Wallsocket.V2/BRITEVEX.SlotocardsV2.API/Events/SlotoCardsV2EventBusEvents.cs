/*
 * Event name strings for cards V2, used with the topic in SlotoCardsV2EventBusTopics. Each string
 * equals its constant's name, so a renamed constant and its text can drift apart unless both
 * change together.
 */
namespace BRITEVEX.SlotoCardsV2.API.Events
{
    public static class SlotoCardsV2EventBusEvents
    {
        public const string GetAlbumsStatuses = "GetAlbumsStatuses";
        public const string GetExpireTime = "GetExpireTime";
        public const string OpenGallery = "OpenGallery";
        public const string ShowHistory = "ShowHistory";
        public const string ShowCardsDuplicatesForGift = "ShowCardsDuplicatesForGift";
        public const string ShowReceivedGiftedCards = "ShowReceivedGiftedCards";
        public const string GetTradableInfo = "GetTradableInfo";
        public const string ShowWildCard = "ShowWildCard";
        public const string GetCurrentAlbumRewardAmount = "GetCurrentAlbumRewardAmount";
        public const string GetAlbumsByCollectionCommand = "GetAlbumsByCollectionCommand";
        public const string CheckGiftCardLimit = "CheckGiftCardLimit";
        public const string ShowFriendsToSendCard = "ShowFriendsToSendCard";
        public const string ShowWos = "ShowWos";
        public const string ShowCardInfo = "ShowCardInfo";
        public const string ShowCardsReceived = "ShowCardsReceived";
        /// <summary>
        /// StartNewIteration and NewIterationStarted differ only in word order, and they are
        /// separate strings.
        /// </summary>
        public const string StartNewIteration = "StartNewIteration";
        public const string NewIterationStarted = "NewIterationStarted";
    }
}
