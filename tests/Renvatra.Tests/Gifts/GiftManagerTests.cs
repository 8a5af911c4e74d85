/*
 * Drives the gift manager end to end through the lobby API against a local game server, which each
 * test instance starts and disposes. Each guest is registered and logged in over HTTP. The session
 * token from login goes into a shared header configurator, so every later request carries it. That
 * configurator holds one session, so requests act for whichever guest logged in last, and a test
 * logs a user in again before acting for them.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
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
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Gifts
{
    // GiftManager over LobbyApi against stubs/Server: a gift one guest sends is collected by the other.
    public class GiftManagerTests : IDisposable
    {
        /// <summary>
        /// Adds the current session id as a header to each HTTP client the request manager
        /// configures; before any login the field is null and no header is added.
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

        private readonly GameServer _server = new GameServer().Start();
        private readonly SessionHeaders _headers = new SessionHeaders();
        /// <summary>
        /// Shared by every guest in a test; which user a call acts for depends on the session id
        /// currently set in _headers.
        /// </summary>
        private readonly ApiRequestManager _manager;

        public GiftManagerTests()
        {
            // Builds the request manager with a plain HttpClient factory, no throttling, and URIs
            // resolved against the local server's base address.
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Registers the device as an android guest, logs in with the returned login token and
        /// switches the shared headers to the new session. The collect test relies on a second
        /// login from the same device giving back the same user.
        /// </summary>
        private async Task<(string UserId, LobbyApi Api)> LogInGuest(string device)
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = device, androidId = device },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var token = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data.sessionToken;
            // The server maps the session token back to its user id, which the tests use as the
            // gift receiver.
            var userId = _server.UserIdOfSession(token);
            _headers.SessionId = token;
            var session = new GameSession(ServerSession.CreateStandalone(userId, token, default(ClientType)), LoginMode.Standalone, false);
            // Device info is a dispatch proxy; only its version is set before it is passed to the
            // lobby API.
            var deviceInfo = System.Reflection.DispatchProxy.Create<BRITEVEX.Shared.Common.IDeviceInfo, Renvatra.Tests.Api.Device>();
            ((Renvatra.Tests.Api.Device)(object)deviceInfo).Version = "1.0.0";
            return (userId, new LobbyApi(_manager, deviceInfo, session, null, null, null));
        }

        [Fact]
        public async Task Collecting_all_gifts_pays_the_coins_gifts_and_leaves_the_free_spins()
        {
            var receiver = await LogInGuest("device-r");
            var sender = await LogInGuest("device-s");
            var coins = await sender.Api.SendGift(CouponType.Coins, null, new[] { receiver.UserId });
            await sender.Api.SendGift(CouponType.Spins5, null, new[] { receiver.UserId });

            // Logs the receiver in again so the shared headers carry the receiver's session and
            // the collect call acts for them.
            receiver = await LogInGuest("device-r");
            var collected = await new GiftManager(null, null, receiver.Api).CollectAllGifts();

            // Only the coins gift pays out: 1000 in rewards, one coupon (the coins one) in the
            // collected list, and the balance raised from the start balance by 1000.
            Assert.Equal(1000, collected.CollectedRewards);
            Assert.Equal(coins.couponToken, Assert.Single(collected.Coupons.Data).couponToken);
            Assert.Equal(Player.StartBalance + 1000, _server.BalanceOf(receiver.UserId));
        }

        [Fact]
        public async Task A_sharing_coupon_is_created_once_per_sharing_gift_and_a_friend_collects_it()
        {
            var sharer = await LogInGuest("device-s");
            IGiftApi sharerGifts = sharer.Api;
            var profile = new SYDENOR.Common.SocialNetwork.SocialNetworkUserInfo(null) { FirstName = "Sam", LastName = "Sharer" };
            var gift = await sharerGifts.CreateSharingVsGift(BRITEVEX.Shared.Gifts.Model.Sharings.SharingEvent.LevelUp);
            var coupon = await sharerGifts.CreateSharingCoupon(gift.coupon_type, profile);
            // A second sharing coupon for the same sharing gift is refused with an API response
            // exception.
            await Assert.ThrowsAsync<ApiCommunication.Exceptions.ApiResponseException>(() => sharerGifts.CreateSharingCoupon(gift.coupon_type, profile));

            var friend = await LogInGuest("device-f");
            // The friend's login switches the session, so the collect runs as the friend: their
            // balance rises by 1000 and the sharer's stays at the start balance.
            var collected = await new GiftManager(null, null, friend.Api).CollectGift(coupon.couponToken);

            Assert.Equal(Player.StartBalance + 1000, collected.Item1.balance);
            Assert.Equal(Player.StartBalance, _server.BalanceOf(sharer.UserId));
        }
    }
}
