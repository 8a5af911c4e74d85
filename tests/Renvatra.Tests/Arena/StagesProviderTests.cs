using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Init;
using BRITEVEX.Contracts.Settings;
using Core.Http;
using Renvatra.Tests.Infrastructure;
using SYDENOR.Common;
using SYDENOR.Common.Resources;
using XLog;
using Xunit;

namespace Renvatra.Tests.Arena
{
    [Collection("Android device")] // a game made here is GameTimer's default pulse, as the device tests' games are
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

        // the local stages are the files of the app package's DynamicConfig folder, read off its content manager's Storage
        [Fact]
        public void Local_stages_are_the_files_of_the_packages_DynamicConfig_folder()
        {
            string root = Path.Combine(Path.GetTempPath(), "renvatra-stages-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(root, "package.zip"), ZipArchiveMode.Create))
            {
                ResourcesTests.Add(zip, "scene.resolution", "1536\n");
                ResourcesTests.Add(zip, "DynamicConfig/qa7.yml", "stage: qa7");
            }
            // made off the test's synchronization context, which would wait for the game's two ThreadWithContext loops to end
            var game = Task.Run(() => new RenvatraGame(new ResourcesTests.AssetsPlatform(root), null)).Result;
            // the resources as SlotsGame.Initialize makes them first (without the device's screen)
            typeof(SlotsGame).GetProperty("ResourceManager").SetValue(game, new ResourceManager(game));

            var stages = new StagesProvider(game, new StagesParams(), new StagesHttp()).GetLocalStages();

            Assert.EndsWith("qa7.yml [Local]", Assert.Single(stages).Name);
            Directory.Delete(root, true);
        }
    }
}
