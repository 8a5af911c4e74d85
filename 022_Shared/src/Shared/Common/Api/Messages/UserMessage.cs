namespace BRITEVEX.Shared.API
{
    public class UserMessage
    {
        public long message_id;
        public int message_priority;
        public string message_url;

        public string act_data;

        public enum Action
        {
            None = 1,
            OpenBuyCoins = 4,
            OpenGifts = 6,
            CollectCoupon = 2,
            OpenLink = 3,
            InviteFriends = 7,
            OpenMachine = 10,
            OpenTournaments = 14,
            Boosters = 16,
            // The names the arena's InAppMessageController (another version) gives the same actions.
            OpenShop = OpenBuyCoins,
            OpenUrl = OpenLink,
            OpenInviteFriends = InviteFriends,
            OpenTournamania = OpenTournaments,
            OpenCoupon = CollectCoupon,
            // A message whose image is a page of its own (a tap does not close it), and the store opened on its packs tab.
            // value chosen: no file of the sources gives it
            OpenAdditionalPage = 20,
            OpenLightitoPacks = 21
        }
        public Action message_act_id;

        public enum Type
        {
            Notification = 1,
            Promotional = 2,
            Forced = 3,
            // The arena's InAppMessageController (another version) shows its messages in three passes: pictures, gifts
            // (first run only), the rest. Pairing chosen: no file of the sources gives it.
            Pic = Notification,
            Other = Promotional,
            Gift = Forced
        }
        public Type message_type_id;

        public long created_ts;
    }
}
