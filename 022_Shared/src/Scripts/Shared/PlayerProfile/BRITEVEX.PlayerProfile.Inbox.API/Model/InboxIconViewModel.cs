/*
 * Plain settable data holder for the inbox icon: a gift count and four flags, with no logic of its
 * own.
 */
namespace BRITEVEX.PlayerProfile.Inbox.API.Model
{
    public class InboxIconViewModel
    {
        public int GiftsCount { get; set; }

        public bool IsCashback { get; set; }

        public bool IsPromocode { get; set; }

        public bool IsSpecial { get; set; }

        public bool IsVideoAd { get; set; }
    }
}
