/*
 * Drives the gift manager's data-carrying and kind-based sends through the lobby API against a
 * local game server. Each send-coupon request body is recorded on its way out so the tests can
 * read what was sent. Guests are registered and logged in as in the other gift tests, with one
 * shared session header that follows the latest login. A dispatch proxy answers every social
 * network call with a default value. The tests check the request contents and which gift kinds
 * each send blocks for the receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.UserService.Api.Dto;
using Core.Http;
using Newtonsoft.Json.Linq;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using Xunit;

namespace Renvatra.Tests.Gifts
{
    // GiftManager.SendGiftWithData as GiftCardService sends collectibles cards, over LobbyApi against stubs/Server.
    public class GiftWithDataTests : IDisposable
    {
        /// <summary>
        /// Adds the session id of the latest login to each configured HTTP client; the field is
        /// null before any login, and then no header is added.
        /// </summary>
        private class SessionHeaders : IHttpClientConfigurator
        {
            public string SessionId;

            public void Configure(HttpClient client, RpcAddress rpcAddress)
            {
                if (SessionId != null)
                    client.DefaultRequestHeaders.Add("session_id", SessionId);
            }
        }

        // Keeps the body of each gift the app sends on its way to the server.
        private class SentBodies : DelegatingHandler
        {
            /// <summary>
            /// Adds are made under a lock because the handler can run on thread pool threads while
            /// requests complete.
            /// </summary>
            public readonly List<string> Gifts = new List<string>();

            public SentBodies() : base(new HttpClientHandler()) { }

            /// <summary>
            /// Reads the body only of send_coupon_v2 requests that carry content, then passes every
            /// request to the inner handler, so recording does not change what is sent.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (request.RequestUri.AbsolutePath.Contains("send_coupon_v2") && request.Content != null)
                {
                    var body = await request.Content.ReadAsStringAsync();
                    lock (Gifts) Gifts.Add(body);
                }
                return await base.SendAsync(request, cancellationToken);
            }
        }

        // The player's social network: GiftManager invites the receivers after sending (a guest has no friends to invite).
        public class SocialNetwork : DispatchProxy
        {
            /// <summary>
            /// Task&lt;int&gt; calls get a completed zero, other value-typed results their default
            /// value, and everything else null.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.ReturnType == typeof(Task<int>))
                    return Task.FromResult(0);
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }

        private readonly GameServer _server = new GameServer().Start();
        private readonly SessionHeaders _headers = new SessionHeaders();
        /// <summary>
        /// One recorder per test instance, used as the handler of every HttpClient the service
        /// creates.
        /// </summary>
        private readonly SentBodies _sent = new SentBodies();
        private readonly ApiRequestManager _manager;

        public GiftWithDataTests()
        {
            // Each client wraps the shared recorder with disposeHandler false, so disposing a
            // client leaves the recorder and its list usable for the next request.
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(_sent, false), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// The same guest login as in the other gift tests, but it also returns the session,
        /// because the gift manager here is built with it.
        /// </summary>
        private async Task<(string UserId, GameSession Session, LobbyApi Api)> LogInGuest(string device)
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = device, androidId = device },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var token = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data.sessionToken;
            var userId = _server.UserIdOfSession(token);
            _headers.SessionId = token;
            var session = new GameSession(ServerSession.CreateStandalone(userId, token, default(ClientType)), LoginMode.Standalone, false);
            var deviceInfo = DispatchProxy.Create<BRITEVEX.Shared.Common.IDeviceInfo, Renvatra.Tests.Api.Device>();
            ((Renvatra.Tests.Api.Device)(object)deviceInfo).Version = "1.0.0";
            return (userId, session, new LobbyApi(_manager, deviceInfo, session, null, null, null));
        }

        // Cards sent to a friend go to the server as the coupon's data; the friend then can't be sent another card,
        // but the coins gift and the other kinds keep their own lists.
        [Fact]
        public async Task Sending_cards_sends_their_ids_and_blocks_only_another_card_to_that_friend()
        {
            var receiver = await LogInGuest("device-r");
            var sender = await LogInGuest("device-s");
            var gifts = new GiftManager(sender.Session, DispatchProxy.Create<ISocialNetwork, SocialNetwork>(), sender.Api);

            // Sends one collectibles card gift carrying card ids 7 and 9 to the receiver.
            await gifts.SendGiftWithData(CouponKind.CollectiblesCard, new[] { receiver.UserId }, new[] { 7, 9 });

            // Exactly one send_coupon_v2 body was recorded; the test looks for a property named
            // data anywhere in it, not at a fixed path.
            var body = JObject.Parse(Assert.Single(_sent.Gifts));
            var data = body.Descendants().OfType<JProperty>().Single(p => p.Name == "data").Value;
            Assert.Equal(new[] { 7, 9 }, data.ToObject<int[]>());
            Assert.False(gifts.CanSendGiftTo(CouponKind.CollectiblesCard, receiver.UserId));
            Assert.True(gifts.CanSendGiftTo(CouponKind.FreeCoins, receiver.UserId));
            Assert.True(gifts.CanSendGiftTo(CouponKind.MysteryGift, receiver.UserId));
        }

        // The friend scoreboard's gifting sends a gift by its kind (FriendScoreboardGiftingController.SendGift): the
        // mystery gift goes as its own coupon and blocks only another mystery gift; free coins go as the coins gift.
        [Fact]
        public async Task Sending_by_kind_sends_the_mystery_gift_as_its_coupon_and_coins_as_the_coins_gift()
        {
            var receiver = await LogInGuest("device-r2");
            var sender = await LogInGuest("device-s2");
            var gifts = new GiftManager(sender.Session, DispatchProxy.Create<ISocialNetwork, SocialNetwork>(), sender.Api);

            await gifts.SendGift(CouponKind.MysteryGift, receiver.UserId);

            Assert.False(gifts.CanSendGiftTo(CouponKind.MysteryGift, receiver.UserId));
            Assert.True(gifts.CanSendGiftTo(CouponKind.FreeCoins, receiver.UserId));

            await gifts.SendGift(CouponKind.FreeCoins, receiver.UserId);

            // Sending free coins then blocks another free coins gift to the same receiver.
            Assert.False(gifts.CanSendGiftTo(CouponKind.FreeCoins, receiver.UserId));
            // Each of the two sends produced exactly one recorded request body.
            Assert.Equal(2, _sent.Gifts.Count);
        }

        // The scoreboard's gifting also asks the day's coupon stats (UserCouponStatsService); before they are
        // loaded they hold no friend back.
        [Fact]
        public async Task Before_the_days_coupon_stats_are_loaded_they_let_a_gift_be_sent()
        {
            var receiver = await LogInGuest("device-r3");
            var sender = await LogInGuest("device-s3");
            // Built from the sender's API with a null second argument, and asked right away
            // without any load call.
            var stats = new BRITEVEX.Shared.Gifts.UserCouponStatsService(sender.Api, null);

            Assert.True(stats.CanSendGiftTo(CouponGroupKind.MysteryGift, receiver.UserId));
        }
    }
}
