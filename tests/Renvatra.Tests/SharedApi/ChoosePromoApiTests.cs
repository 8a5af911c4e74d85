/*
 * Sends a poll choice through the real request pipeline to a LocalHttpServer and checks the
 * request it receives. The pipeline is HttpService, an ApiRequestManager with a JSON formatter and
 * a URI resolver on the server's base URL, and a RequestConveyor with a repeat step. The handler
 * captures the request as text, and the asserts check the POST path, the session ids and the enum
 * names in the server's spelling. Dispose shuts the server down after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using BRITEVEX.ChoosePromo.API;
using BRITEVEX.ChoosePromo.API.Api;
using BRITEVEX.Contracts.Session;
using Core.Http;
using Renvatra.Tests.Infrastructure;
using SYDENOR.Common.Model;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.SharedApi
{
    // The poll service on 127.0.0.1 (the default server): a choice posted to "poll/{id}/choice" with the
    // source names the server knows is answered with its result.
    public class ChoosePromoApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so each server
        /// lives for one test only.
        /// </summary>
        private readonly LocalHttpServer _server = new LocalHttpServer(new Dictionary<string, byte[]>());

        [Fact]
        public async Task PostPoll_PostsTheChoiceWithTheServersSourceNames()
        {
            string seen = null;
            // Records the method, the path and the URL-decoded body as one string, so each form
            // field can be found with Contains. The reply is a one-item data array with error code
            // 0.
            _server.Handler = request =>
            {
                using (var reader = new StreamReader(request.InputStream))
                    seen = request.HttpMethod + " " + request.Url.AbsolutePath + " " + Uri.UnescapeDataString(reader.ReadToEnd());
                return "{\"data\":[{\"id\":3,\"choiceType\":\"COINS\",\"result\":\"OK\"}],\"service\":{\"errorCode\":0}}";
            };
            var httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler);
            var manager = new ApiRequestManager(new JsonFormatter(), httpService, new UriResolver(_server.BaseUrl),
                new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            // The conveyor passes each request through the steps listed, here only the repeat
            // step.
            var conveyor = new RequestConveyor(manager) { Steps = new IRequestConveyorStep[] { new RepeatRequestConveyorStep() } };

            // Banner and LevelUp are expected on the wire as BANNER and LEVEL_UP, and the numeric
            // source id 11 as text.
            var result = await new ChoosePromoApi(new Session(), conveyor)
                .PostPoll("7", ChoosePromoSourceTrigger.Banner, 11, ChoosePromoSourceType.LevelUp, new[] { "COINS" });

            Assert.StartsWith("POST /poll/7/choice ", seen);
            Assert.Contains("user_id=42", seen);
            Assert.Contains("session_id=s1", seen);
            Assert.Contains("sourceTrigger=BANNER", seen);
            Assert.Contains("sourceType=LEVEL_UP", seen);
            Assert.Contains("sourceId=11", seen);
            // PostPoll returns the reply's single data entry, so its result field is the OK that
            // the handler sent.
            Assert.Equal("OK", Assert.Single(result).result);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// A fixed session whose user id 42 and session id s1 are the values the body is checked
        /// for; its other members hold constants or defaults.
        /// </summary>
        private sealed class Session : IGameSession
        {
            public string UserId => "42";
            public string UserSnId => null;
            public string SessionId => "s1";
            public bool IsReady => true;
            public string SessionToken => "s1";
            public ClientType ClientType => default(ClientType);
            public LoginMode LoginMode => default(LoginMode);
            public bool IsPwaClient => false;
            public DateTime LocalCreateTime => DateTime.UtcNow;
        }
    }
}
