using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.UserService.Api.Dto;
using Core.Http;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Api
{
    // The newer lobby server's calls as LobbyApi makes them (CreateJsonRequest, ApiRequestManager.SendRequest,
    // ToUniformResponse) against stubs/Server: the session travels in the headers, as HeaderParametersHttpClientConfigurator sends it.
    public class LobbyJsonCallTests : IDisposable
    {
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
        private readonly ApiRequestManager _manager;

        public LobbyJsonCallTests()
        {
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private async Task<(string UserId, string SessionId)> LogInGuest(string device)
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = device, androidId = device },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var session = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            return (_server.UserIdOfSession(session.sessionToken), session.sessionToken);
        }

        private async Task<ApiCommunication.Network.UniformResponse<T>> Call<T>(string method, Action<JsonApiRequest> fill = null)
        {
            var request = new JsonApiRequest(_manager.RemoteServiceUri + method);
            fill?.Invoke(request);
            return (await _manager.SendRequest(request)).ToUniformResponse<T>();
        }

        [Fact]
        public async Task A_gift_sent_through_the_lobby_reaches_the_receivers_gifts_and_inbox()
        {
            var receiver = await LogInGuest("device-r");
            var sender = await LogInGuest("device-s");
            _headers.SessionId = sender.SessionId;

            var sent = await Call<CouponLight>("coupon/v2/send_coupon_v2/" + CouponType.Coins, r => r
                .WithCustomParam("receiverIds", new[] { receiver.UserId })
                .WithCustomParam("groupId", (int)CouponType.Coins));

            _headers.SessionId = receiver.SessionId;
            var gifts = (await Call<CouponData<IReadOnlyList<Coupon>>>("coupon/v2/user_coupons")).Data;
            var inbox = (await Call<UserMessage[]>("lobby/INBox")).Data;
            Assert.Equal(sent.Data.couponToken, gifts.Data.Single().couponToken);
            Assert.Equal(sender.UserId, gifts.Data.Single().senderSnId);
            Assert.Contains(inbox, m => m.message_act_id == UserMessage.Action.OpenGifts);

            await Call<object>("lobby/INBox/update", r => r.WithCustomParam("lastSeenMessageId", inbox.Max(m => m.message_id)));
            Assert.Empty((await Call<UserMessage[]>("lobby/INBox")).Data);
        }

        [Fact]
        public async Task A_servers_error_code_comes_back_in_the_answer_and_maintenance_throws()
        {
            var answer = await Call<UserMessage[]>("lobby/INBox");
            Assert.False(answer.IsSuccessful);
            Assert.Equal(GameServer.InvalidSession, answer.ErrorCode);

            _server.UnderMaintenance = true;
            await Assert.ThrowsAsync<ServerUnderMaintenanceException>(() => Call<UserMessage[]>("lobby/INBox"));
        }

        [Fact]
        public async Task An_unpaid_store_transaction_fails_and_adds_no_coins()
        {
            var player = await LogInGuest("device-p");
            _headers.SessionId = player.SessionId;
            var created = await Call<BRITEVEX.Shared.Payments.Model.TransactionStatusResponse>("common/v2/createTransaction", r => r
                .WithFormPost("paymentPageId", "1").WithFormPost("paymentOptionId", "2").WithFormPost("transactionSource", "1"));

            var updated = await Call<BRITEVEX.Shared.Payments.Model.TransactionStatusResponse>("common/updateTransaction", r => r
                .WithFormPost("transaction_id", created.Data.transactionTicket).WithFormPost("purchaseToken", "not-issued"));

            Assert.Equal("PENDING", created.Data.status);
            Assert.Equal("FAILED", updated.Data.status);
            Assert.Equal(Player.StartBalance, _server.BalanceOf(player.UserId));
        }

        [Fact]
        public async Task No_answer_after_the_silent_reconnect_is_NoResponseException()
        {
            _server.Dispose();
            await Assert.ThrowsAsync<ApiCommunication.Exceptions.NoResponseException>(() => _manager.SendRequest(new JsonApiRequest(_manager.RemoteServiceUri + "lobby/INBox")));
        }
    }
}
