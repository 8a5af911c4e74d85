using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.UserService.Api.Dto;
using Core.Http;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using Renvatra.Stubs.Server;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Payments
{
    // PaymentApi (PaymentsModule's IPaymentApi) verifying a transaction through LobbyApi against stubs/Server:
    // a transaction the store never paid (no purchase token) is not provided.
    public class PaymentApiTests : IDisposable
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

        private class Observer : IPurchaseObserver
        {
            public VerificationData Verified;
            public void OnVerifyTransactionResponse(bool recovery, VerificationData data) => Verified = data;
            public void OnGetTransactionStatusWaiting(bool recovery, VerificationData data) { }
            public void OnGetTransactionStatusResponse(bool recovery, VerificationData data) { }
        }

        private readonly GameServer _server = new GameServer().Start();
        private readonly SessionHeaders _headers = new SessionHeaders();
        private readonly ApiRequestManager _manager;

        public PaymentApiTests()
        {
            _manager = new ApiRequestManager(new JsonFormatter(), new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler),
                new UriResolver(_server.BaseUrl), new DefaultApiLogger(), _headers);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        [Fact]
        public async Task An_unpaid_transaction_is_not_provided()
        {
            var conveyor = new RequestConveyor(_manager);
            var headers = new Dictionary<string, string> { { "User-Agent", "platform" } };
            var register = new RpcAddress(ServerCommunicator.MobileRegistrationService, "register/android", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var login = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, Core.Http.HttpMethod.POST, headers);
            var registered = (await conveyor.MakeRequestSafe<RegisterResponse>(register, () => new RegisterAndroidRequest { guid = "device-p", androidId = "device-p" },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data;
            var token = (await conveyor.MakeRequestSafe<LoginResponse>(login, () => new LoginRequest { loginToken = registered.loginToken },
                new RequestExecutionParams(), Newtonsoft.Json.JsonConvert.SerializeObject, "application/json")).Data.sessionToken;
            _headers.SessionId = token;
            var session = new GameSession(ServerSession.CreateStandalone(_server.UserIdOfSession(token), token, default(ClientType)), LoginMode.Standalone, false);
            var lobbyApi = new LobbyApi(_manager, null, session, null, null, null);

            var create = new JsonApiRequest(_manager.RemoteServiceUri + "common/v2/createTransaction").WithCustomParam("paymentOptionId", 1);
            var created = (await _manager.SendRequest(create)).ToUniformResponse<TransactionStatusResponse>().Data;

            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(
                "{ \"payments\": { \"payment_unrecoverable_state_interval\": 600, \"payment_need_retry_state_interval\": 600 } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            var observer = new Observer();
            var api = new PaymentApi(lobbyApi, new PaymentSettings(config), new ExecutionStrategies(null, null), observer);
            var payment = new Payment<GooglePlayPurchase> { TransactionId = created.transactionTicket };

            var response = await api.UpdateTransaction(payment, false);

            Assert.Equal("FAILED", response.status);
            Assert.Equal(VerifyStatus.NeedRetry, payment.VerifyStatus);
            Assert.Equal("FAILED", observer.Verified.ServerStatusCode);
        }
    }
}
