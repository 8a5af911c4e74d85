using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Autofac;
using Evtero.Content;
using Renvatra.Tests.Bootstrap;
using SYDENOR.Common.Resources;
using Xunit;

namespace Renvatra.Tests.RemoteResources
{
    // The remote assets as the app's start fetches them (InitializeController's RemoteAssetsConfigurationController) from stubs/Server.
    [Collection("Android device")]
    public class RemoteAssetsDownloadTests : IDisposable
    {
        private readonly string _device = Path.Combine(Path.GetTempPath(), "renvatra-assets-device-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_device))
                Directory.Delete(_device, true);
        }

        // One start of the app on the test's device, up to the lobby's load, with the server holding one asset package.
        private sealed class Start : AppShell
        {
            public Start(string device)
                : base(device)
            {
                _host.Server.AssetPackages["lobby_extras"] = "2.1";
                RunUntilTheLobbyLoads(BuildContainer(), out _);
                Resources = _game.ResourceManager;
                Assert.True(RunUntil(() => Resources.ContentManagerExists("lobby_extras")), "the asset package was not registered");
            }

            public ResourceManager Resources { get; }

            public string[] BundleRequests => _host.Server.BundleRequests.ToArray();
        }

        private void FirstStart()
        {
            using (var first = new Start(_device))
            {
                Assert.Contains(first.BundleRequests, r => r.StartsWith("GET ") && r.EndsWith("/external/lobby_extras/2.1/package.zip"));
                var package = (HierarchicContentManager)first.Resources.GetContentManagerUnsafe("lobby_extras");
                using (var reader = new StreamReader(package.OpenStream("bundle.txt")))
                    Assert.EndsWith("external/lobby_extras/2.1/package.zip", reader.ReadToEnd());
                // the app's process ends: the package file its content manager reads is closed
                ((ContentManager)package.Manager).Storage.Dispose();
            }
        }

        [Fact]
        public void A_package_downloaded_and_verified_on_the_first_start_is_used_on_the_next_without_a_download()
        {
            FirstStart();
            Application.RestartProcess();

            using (var next = new Start(_device))
            {
                Assert.Empty(next.BundleRequests);
                using (var reader = new StreamReader(next.Resources.GetContentManagerUnsafe("lobby_extras").OpenStream("bundle.txt")))
                    Assert.EndsWith("external/lobby_extras/2.1/package.zip", reader.ReadToEnd());
            }
        }

        [Fact]
        public void A_kept_package_damaged_on_the_device_fails_the_verifier_and_is_downloaded_again()
        {
            FirstStart();
            var kept = Directory.GetFiles(_device, "package.zip", SearchOption.AllDirectories)
                .Single(f => Path.GetFileName(Path.GetDirectoryName(f)) == "lobby_extras");
            var bytes = File.ReadAllBytes(kept);
            bytes[Encoding.ASCII.GetString(bytes).IndexOf("lobby_extras/2.1", StringComparison.Ordinal)] ^= 0x20;
            File.WriteAllBytes(kept, bytes);
            Application.RestartProcess();

            using (var next = new Start(_device))
            {
                Assert.Contains(next.BundleRequests, r => r.StartsWith("GET ") && r.EndsWith("/external/lobby_extras/2.1/package.zip"));
                using (var reader = new StreamReader(next.Resources.GetContentManagerUnsafe("lobby_extras").OpenStream("bundle.txt")))
                    Assert.EndsWith("external/lobby_extras/2.1/package.zip", reader.ReadToEnd());
            }
        }
    }
}
