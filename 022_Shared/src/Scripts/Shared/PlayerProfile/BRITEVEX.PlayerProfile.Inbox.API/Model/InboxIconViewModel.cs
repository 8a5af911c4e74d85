namespace BRITEVEX.PlayerProfile.Inbox.API.Model
{
    /// <summary>
    /// What the lobby's inbox icon shows: the gifts waiting and the tags of the special ones among them.
    /// The inbox publishes it on the "Inbox" topic ("InboxIconModelUpdated"); a new model means no gifts.
    /// </summary>
    public class InboxIconViewModel
    {
        public int GiftsCount { get; set; }

        public bool IsCashback { get; set; }

        public bool IsPromocode { get; set; }

        public bool IsSpecial { get; set; }

        public bool IsVideoAd { get; set; }
    }
}
