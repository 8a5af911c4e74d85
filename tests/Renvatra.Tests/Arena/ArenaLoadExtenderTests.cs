/*
 * Runs two arena load extenders as task result nodes resolved from a small Autofac container. The
 * tutorial test feeds the segmentation profile twice, once with a Tutorials segment and once
 * without, and counts how often the update-tutorials command executes. The lobby background test
 * gives the extender an asset service whose downloads all fail and expects the node manager to end
 * with no exception.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Backgrounds;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Arena.Load;
using BRITEVEX.DynamicAssets;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Tutorial.Api.Command;
using DynamicConfig;
using Renvatra.Tests.EvteroNodes;
using SM.Segmentation.API;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class ArenaLoadExtenderTests
    {
        /// <summary>
        /// Counts Execute calls and completes at once, so an awaited Process finishes without
        /// delay.
        /// </summary>
        private sealed class CountingUpdateTutorials : IUpdateTutorialsDataCommand
        {
            public int Runs;
            public Task Execute() { Runs++; return Task.CompletedTask; }
        }

        /// <summary>
        /// Reports nothing cached and fails every GetAsset and GetAssetWithCache call with an
        /// IOException, while the cache updates succeed, so only the download step fails.
        /// </summary>
        private sealed class FailingAssets : IDynamicAssetsService
        {
            public Task UpdateAssetsCache(string[] assetsIds) => Task.CompletedTask;
            public Task UpdateAssetsCacheIfNeeded(string[] assetsIds) => Task.CompletedTask;
            public Task<DynamicAssetsType> GetAssetType(string[] assetsId, string assetName) => Task.FromResult(default(DynamicAssetsType));
            public Task<T> GetAsset<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class
                => Task.FromException<T>(new IOException("asset server down"));
            public Task<T> GetAssetWithCache<T>(string[] assetsIds, string assetName, CancellationToken token) where T : class
                => GetAsset<T>(assetsIds, assetName, token);
            public bool CheckIfCached(string[] assetsIds) => false;
            public string[] GetAssetNames(string[] assetIds) => new string[0];
        }

        [Fact]
        public async Task TutorialExtender_UpdatesTutorialsOnlyWhenTheLoadedSegmentationHasThem()
        {
            var command = new CountingUpdateTutorials();
            var builder = new ContainerBuilder();
            // The command is one registered instance, so both node managers below share its
            // counter.
            builder.RegisterInstance(command).As<IUpdateTutorialsDataCommand>();
            builder.RegisterType<TutorialExtender>();
            using var container = builder.Build();

            // Each manager holds its own results; the profile is stored under
            // RepositoryNames.SegmentationProfile before the extender is added and processed.
            var withTutorials = new TaskResultNodeManager(container, null);
            withTutorials.SetResult(RepositoryNames.SegmentationProfile, new SegmentationProfile(new[] { "Tutorials" }));
            var node = withTutorials.Add<TutorialExtender>();
            await node.Process();

            var without = new TaskResultNodeManager(container, null);
            without.SetResult(RepositoryNames.SegmentationProfile, new SegmentationProfile(new[] { "Clans" }));
            // With only Clans in the profile this run must not execute the command, so the count
            // stays at 1 from the first run.
            await without.Add<TutorialExtender>().Process();

            Assert.Equal(1, command.Runs);
            Assert.True(node.IsProcessFinished);
            Assert.Null(withTutorials.Exception);
        }

        [Fact]
        public async Task LobbyBackgroundExtender_SkipsTheBackgroundWhenItsDownloadFails()
        {
            // The config text gives lobby_background a 5 second loading wait and the asset id
            // lobby_bg, and LobbyBackgroundSettings is made from the built config.
            var config = DynamicConfigFactory.CreateConfig(new MemoryStream(Encoding.UTF8.GetBytes(
                "lobby_background:\n  wait_loading_timeout_seconds: 5\n  background_asset_id: lobby_bg\n")));
            config.Build();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new LobbyBackgroundProvider(new NodeTestGame().Game, null));
            builder.RegisterInstance(new LobbyBackgroundSettings(config));
            builder.RegisterInstance(new FailingAssets()).As<IDynamicAssetsService>();
            // The feature provider is the one LoyaltyExtenderTests declares.
            builder.RegisterInstance(new LoyaltyExtenderTests.Features()).As<IFeatureProvider>();
            builder.RegisterType<LobbyBackgroundLoaderExtender>();
            using var container = builder.Build();

            var manager = new TaskResultNodeManager(container, null);
            await manager.Add<LobbyBackgroundLoaderExtender>().Process();

            // The IOException from the download must not reach the manager: the extender is
            // expected to go on without the background.
            Assert.Null(manager.Exception);
        }
    }
}
