using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Arena.Init;
using BRITEVEX.Contracts.Settings;
using Core.Http;
using XLog;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class StagesProviderTests
    {
        private sealed class StagesParams : IGlobalAppParams
        {
            public string MainLanguage => "en";
            public int GameId => 1;
            public string ProdConfigUrl => "https://config.example/prod.yml";
            public string DevStagesListUrl => "https://builds.example/stages.php";
        }

        // Answers the stage list request with the list as the dev server gives it, and keeps the url asked.
        private sealed class StagesHttp : IHttpService
        {
            public string AskedUrl;

            public Task<HttpResponse<byte[]>> GetByteArrayResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
            {
                AskedUrl = request.Uri;
                const string list = "{\"stages\":[" +
                                    "{\"name\":\"qa7\",\"status\":\"up\",\"configUrl\":\"https://config.example/qa7.yml\"}," +
                                    "{\"name\":\"Production\",\"status\":\"up\",\"configUrl\":\"https://config.example/prod.yml\"}," +
                                    "{\"name\":\"dev3\",\"configUrl\":\"https://config.example/dev3.yml\"}]}";
                return Task.FromResult(new HttpResponse<byte[]>(request, Encoding.UTF8.GetBytes(list), 1, HttpStatusCode.OK));
            }

            public Task<HttpResponse<string>> GetStringResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
            {
                throw new InvalidOperationException("the stage list is read as bytes");
            }

            public Task<HttpResponse<Stream>> GetStreamResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
            {
                throw new InvalidOperationException("the stage list is read as bytes");
            }
        }

        public StagesProviderTests()
        {
            // the app sets the log configuration at start; the provider logs through its categories
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        [Fact]
        public async Task Remote_stages_are_read_from_the_dev_list_with_their_status_production_first()
        {
            var http = new StagesHttp();
            var provider = new StagesProvider(null, new StagesParams(), http);

            var stages = await provider.GetRemoteStages();

            Assert.StartsWith("https://builds.example/stages.php?branchHash=", http.AskedUrl);
            Assert.Equal(3, stages.Length);
            Assert.Equal("Production", stages[0].OriginalName);
            Assert.Equal("Production (up)", stages[0].Name);
            Assert.Equal("https://config.example/prod.yml", stages[0].ConfigUrl);
            Assert.Contains(stages, s => s.Name == "dev3 (unknown)" && s.ConfigUrl == "https://config.example/dev3.yml");
            Assert.Contains(stages, s => s.Name == "qa7 (up)");
        }
    }
}
