/*
 * Starts the app up to the lobby load against a server that holds asset packages, and watches the
 * download queue of the remote assets manager. Two starts in one test share one device directory,
 * so the second start sees what the first one kept on disk. The cases cover three paths: reuse
 * without a request, a new download after the kept file is changed, and the queue's order when one
 * package fails its CRC and another is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Autofac;
using Autofac.Core;
using BRITEVEX.Shared.Assets.Logic;
using BRITEVEX.Shared.Assets.Model;
using Evtero.Content;
using RemoteResources;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using SYDENOR.Common.Resources;
using Xunit;

namespace Renvatra.Tests.RemoteResources
{
    // The remote assets as the app's start fetches them (InitializeController's RemoteAssetsConfigurationController) from stubs/Server.
    [Collection("Android device")]
    public class RemoteAssetsDownloadTests : IDisposable
    {
        /// <summary>
        /// Shared by every Start in a test, and removed when the test ends.
        /// </summary>
        private readonly string _device = Path.Combine(Path.GetTempPath(), "renvatra-assets-device-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_device))
                Directory.Delete(_device, true);
        }

        // One start of the app on the test's device, up to the lobby's load, with the server holding one asset package
        // (and those the test gives it besides).
        private sealed class Start : AppShell
        {
            public Start(string device, Action<GameServer> holds = null)
                : base(device)
            {
                // Every start offers lobby_extras 2.1. The holds callback can add more packages
                // before the container is built.
                _host.Server.AssetPackages["lobby_extras"] = "2.1";
                holds?.Invoke(_host.Server);
                var container = BuildContainer();
                // Single requires exactly one registration. The handler is attached before the
                // run, so the queue's events from the first downloads are recorded too.
                container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(RemoteAssetsManager))).Single().Activated += (s, e) =>
                {
                    Queue = e.Context.Resolve<RemoteResourceDownloadQueue<string, RemoteAssetsPackage>>();
                    // The lock is needed because queue events may arrive off the test's thread. A
                    // start is recorded as the bare id, and an end as the id followed by
                    // "downloaded" or by the exception's type name.
                    Queue.DownloadStarting += id => { lock (Downloads) Downloads.Add(id); };
                    Queue.Downloaded += id => { lock (Downloads) Downloads.Add(id + " downloaded"); };
                    Queue.DownloadFailed += (id, error) => { lock (Downloads) Downloads.Add(id + " " + error.GetType().Name); };
                };
                RunUntilTheLobbyLoads(container, out _);
                Resources = _game.ResourceManager;
                // The run continues until a content manager named lobby_extras is registered.
                Assert.True(RunUntil(() => Resources.ContentManagerExists("lobby_extras")), "the asset package was not registered");
            }

            public ResourceManager Resources { get; }

            /// <summary>
            /// A copy of the requests made so far, taken when the property is read.
            /// </summary>
            public string[] BundleRequests => _host.Server.BundleRequests.ToArray();

            // The assets manager's download queue, and the downloads it started and ended (after the manager took each end).
            public RemoteResourceDownloadQueue<string, RemoteAssetsPackage> Queue { get; private set; }

            public List<string> Downloads { get; } = new List<string>();

            public bool Until(Func<bool> condition) => RunUntil(condition);
        }

        private void FirstStart()
        {
            using (var first = new Start(_device))
            {
                // The first start on an empty device has to fetch the package with a GET.
                Assert.Contains(first.BundleRequests, r => r.StartsWith("GET ") && r.EndsWith("/external/lobby_extras/2.1/package.zip"));
                var package = (HierarchicContentManager)first.Resources.GetContentManagerUnsafe("lobby_extras");
                // The package's bundle.txt names the address it was served from.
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
            // The next Start behaves as a new process on the same device directory.
            Application.RestartProcess();

            using (var next = new Start(_device))
            {
                // No request at all: the kept package passed verification and was used.
                Assert.Empty(next.BundleRequests);
                using (var reader = new StreamReader(next.Resources.GetContentManagerUnsafe("lobby_extras").OpenStream("bundle.txt")))
                    Assert.EndsWith("external/lobby_extras/2.1/package.zip", reader.ReadToEnd());
            }
        }

        [Fact]
        public void A_kept_package_damaged_on_the_device_fails_the_verifier_and_is_downloaded_again()
        {
            FirstStart();
            // Finds the one package.zip kept in a lobby_extras folder, failing if there is none or
            // more than one.
            var kept = Directory.GetFiles(_device, "package.zip", SearchOption.AllDirectories)
                .Single(f => Path.GetFileName(Path.GetDirectoryName(f)) == "lobby_extras");
            var bytes = File.ReadAllBytes(kept);
            // Toggles bit 0x20 of the first byte where the package path text appears, for example
            // 'l' to 'L'. This makes the kept file differ from the one served.
            bytes[Encoding.ASCII.GetString(bytes).IndexOf("lobby_extras/2.1", StringComparison.Ordinal)] ^= 0x20;
            File.WriteAllBytes(kept, bytes);
            Application.RestartProcess();

            using (var next = new Start(_device))
            {
                // The changed file is refused, so the package is requested again.
                Assert.Contains(next.BundleRequests, r => r.StartsWith("GET ") && r.EndsWith("/external/lobby_extras/2.1/package.zip"));
                using (var reader = new StreamReader(next.Resources.GetContentManagerUnsafe("lobby_extras").OpenStream("bundle.txt")))
                    Assert.EndsWith("external/lobby_extras/2.1/package.zip", reader.ReadToEnd());
            }
        }

        [Fact]
        public void A_package_refused_by_its_CRC_is_tried_again_behind_the_others_and_a_missing_one_is_not()
        {
            // bonus_art is served damaged and club_art is not found. Both are at version 1.0.
            using (var start = new Start(_device, server =>
            {
                server.AssetPackages["bonus_art"] = server.AssetPackages["club_art"] = "1.0";
                server.DamagedPackages.Add("bonus_art");
                server.LostPackages.Add("club_art");
            }))
            {
                // "bonus_art " with its trailing space matches only end entries, so the wait lasts
                // until bonus_art has ended twice.
                Assert.True(start.Until(() => { lock (start.Downloads) return start.Downloads.Count(d => d.StartsWith("bonus_art ")) >= 2; }));
                string[] downloads;
                // The first eight entries are copied under the lock, because the queue keeps
                // retrying bonus_art.
                lock (start.Downloads)
                    downloads = start.Downloads.Take(8).ToArray();

                // bonus_art fails its CRC and is placed behind the others: after club_art, which
                // is missing, and lobby_extras, which downloads. After that bonus_art is tried
                // again. club_art is not retried.
                Assert.Equal(new[]
                {
                    "bonus_art", "bonus_art RemoteResourceInvalidException", "club_art", "club_art RemoteResourceMissingException",
                    "lobby_extras", "lobby_extras downloaded", "bonus_art", "bonus_art RemoteResourceInvalidException"
                }, downloads);
                Assert.False(start.Queue.IsInQueue("club_art"));
            }
        }
    }
}
