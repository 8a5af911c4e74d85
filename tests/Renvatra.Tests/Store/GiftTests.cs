/*
 * The guest works through the lobby's client services, while the friend is a second user driven by
 * raw HTTP posts with its own session header. The friend registers with a Facebook token under sn
 * id 77, then logs in for a session token. The tests then pass gifts both ways, check the guest's
 * balance against the stub server, and check the send limit.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using ApiCommunication.Exceptions;
using Autofac;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Facade;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // Gifts between the guest and a Facebook friend of another device (the friend's calls made here as its app makes them):
    // sent as GiftManager sends them (the guest has no Facebook session for the app request) to the id the friend is known
    // by, given back to the sender the coupon names, collected and paid, the inbox marked.
    [Collection("Android device")]
    public class GiftTests : LobbyShell
    {
        /// <summary>
        /// One client is shared by every call in this class.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Posts the body as JSON to the server's base URL plus the route. It adds a session_id
        /// header only when a session is given, waits for the reply and parses its text as JSON.
        /// </summary>
        private JsonNode Call(string route, object body, string session = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _host.Server.BaseUrl + route)
            {
                Content = new StringContent(System.Text.Json.JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
            };
            if (session != null)
                request.Headers.Add("session_id", session);
            return JsonNode.Parse(Http.Send(request).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_gift_sent_to_a_friend_is_given_back_and_collected_into_the_balance_and_the_inbox_marked_seen()
        {
            LoadTheLobby();
            var registered = Call("registration/mobile/accesstoken", new { facebookAccessToken = "EAAB-friend", snId = "77" });
            // The login token from registration is exchanged for the friend's session token.
            var friend = (string)Call("login", new { loginToken = (string)registered["loginToken"] })["sessionToken"];
            var gifts = _lobby.Resolve<GiftManager>();
            var api = _lobby.Resolve<LobbyApi>();

            Run(() => gifts.SendGift(CouponType.Coins, "77"));
            // The friend's coupon list holds exactly the guest's gift.
            var received = Call("coupon/v2/user_coupons", new { }, friend)["data"]["data"].AsArray().Single();
            // The friend sends back to the sender id from that coupon, which the assertion below
            // shows is the guest's UserId.
            Call("coupon/v2/send_coupon_v2/Coins", new { receiverIds = new[] { (string)received["senderSnId"] }, groupId = 1 }, friend);
            var given = Run(() => api.GetGifts()).Data.Single();
            var before = _host.Server.BalanceOf(UserId);
            // Collecting the returned gift adds 1000 coins to both the reply's balance and the
            // server's.
            var collected = Run(() => gifts.CollectGift(given.couponToken));
            var inbox = Run(() => api.GetUserMessages());
            // Marking the highest message id as seen empties the inbox on the next read.
            Run(() => api.UpdateLastSeenMessage(inbox.Max(m => m.message_id)));

            Assert.Equal(UserId, (string)received["senderSnId"]);
            Assert.Equal("77", given.senderSnId);
            Assert.Equal(before + 1000, collected.Item1.balance);
            Assert.Equal(before + 1000, _host.Server.BalanceOf(UserId));
            Assert.Contains(inbox, m => m.message_act_id == UserMessage.Action.OpenGifts);
            Assert.Empty(Run(() => api.GetUserMessages()));
        }

        [Fact]
        public void A_gift_past_the_days_send_limit_is_refused_with_the_code_the_popups_show_the_send_limit_for()
        {
            LoadTheLobby();
            // The friend is only registered, not logged in, since these sends only need sn id 77
            // as a receiver.
            Call("registration/mobile/accesstoken", new { facebookAccessToken = "EAAB-friend", snId = "77" });
            var gifts = _lobby.Resolve<GiftManager>();
            // Sends up to GiftSendLimit succeed; the next one is refused.
            for (var i = 0; i < GameServer.GiftSendLimit; i++)
                Run(() => gifts.SendGift(CouponType.Coins, "77"));

            var refused = Assert.ThrowsAny<ApiResponseException>(() => Run(() => gifts.SendGift(CouponType.Coins, "77")));

            Assert.True(ServerErrorRegistry.IsCouponSendLimitExceeded(refused.ErrorCode));
        }
    }
}
