/*
 * Server message for the user, with priority, URL, action data, action id, type and creation
 * timestamp. Both enums give several names to one value.
 */
namespace BRITEVEX.Shared.API
{
    public class UserMessage
    {
        public long message_id;
        public int message_priority;
        public string message_url;

        public string act_data;

        /// <summary>
        /// Aliases share a number, for example OpenShop and OpenBuyCoins are both 4. Enum.ToString
        /// on such a value may return either name, and a switch cannot list both as separate cases.
        /// </summary>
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
            OpenShop = OpenBuyCoins,
            OpenUrl = OpenLink,
            OpenInviteFriends = InviteFriends,
            OpenTournamania = OpenTournaments,
            OpenCoupon = CollectCoupon,
            // value chosen
            OpenAdditionalPage = 20,
            OpenLightitoPacks = 21
        }
        public Action message_act_id;

        /// <summary>
        /// Pic, Other and Gift equal 1, 2 and 3, so each duplicates a primary name and cannot be a
        /// separate switch case.
        /// </summary>
        public enum Type
        {
            Notification = 1,
            Promotional = 2,
            Forced = 3,
            // pairing chosen
            Pic = Notification,
            Other = Promotional,
            Gift = Forced
        }
        public Type message_type_id;

        public long created_ts;
    }
}
