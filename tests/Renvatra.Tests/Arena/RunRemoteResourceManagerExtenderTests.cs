/*
 * Runs RunRemoteResourceManagerExtender as a TaskResultNodeManager node over a games repository
 * with no games, and checks that the remote resource manager is started once with no bundles. The
 * Provider fake returns no resources for any bundle id, and the Manager fake only counts Run calls
 * and keeps the bundles of the last one, so the assertions see exactly what the extender passed
 * in. Every other manager member is inert.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using RemoteResources;
using RemoteResource = BRITEVEX.RemoteResourcesExtensions.RemoteResource;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class RunRemoteResourceManagerExtenderTests
    {
        /// <summary>
        /// A new empty list for every bundle id, so no bundle has resources to download.
        /// </summary>
        private sealed class Provider : IRemoteResourceProvider<int, RemoteResource>
        {
            public List<RemoteResource> GetRemoteResources(int bundleId) { return new List<RemoteResource>(); }
        }

        private sealed class Manager : IRemoteResourceManager<int, RemoteResource>
        {
            public int Runs;
            public RemoteResourceBundle<int, RemoteResource>[] Bundles;
            /// <summary>
            /// Keeps only the bundle array of the last run; the pending and locked ids and the
            /// pre-download arguments are ignored.
            /// </summary>
            public void Run(RemoteResourceBundle<int, RemoteResource>[] bundles, IEnumerable<int> pendingBundleIds, IEnumerable<int> lockedBundleIds, bool preDownloadNextLocked = false, int nextUnlockedBundleId = 0) { Runs++; Bundles = bundles; }
            public void ProcessNewBundles(RemoteResourceBundle<int, RemoteResource>[] newBundles, IEnumerable<int> newPendingBundleIds, IEnumerable<int> newLockedBundleIds) { }
            public void ProcessNewUnlockedBundles(IEnumerable<int> newLockedBundleIds, bool preDownloadNextLocked = false, int nextUnlockedBundleId = 0) { }
            public bool IsDownloaded(int bundleId) { return false; }
            public RemoteResourceStatus GetStatus(int bundleId, bool withSize = false) { return default(RemoteResourceStatus); }
            public bool Update(int bundleId) { return false; }
            public void Delete(int bundleId) { }
            public void DownloadOrPrioritize(int bundleId, bool ensureAllowedInLimitedMode) { }
            public void SwitchDownloadMode(DownloadMode downloadMode) { }
            public void CancelDownload(int bundleId) { }
            public int[] GetAllBundeIds() { return new int[0]; }
            public void Dispose() { }
        }

        [Fact]
        public async Task RunRemoteResourceManagerExtender_RunsTheManagerOverTheLoadedRepository()
        {
            var manager = new Manager();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new Provider()).As<IRemoteResourceProvider<int, RemoteResource>>();
            builder.RegisterInstance(manager).As<IRemoteResourceManager<int, RemoteResource>>();
            builder.RegisterType<RunRemoteResourceManagerExtender>();
            using var container = builder.Build();

            // An empty game list, no features, an empty user info and LoginMode.None give the
            // extender nothing to build bundles from.
            var games = new GamesRepository(null, new GameInfoDto[0], new ProgressReporter<int>(),
                new GameFeatures(new GameFeature[0]), new GetUserInfoResponse(), LoginMode.None);
            var nodes = new TaskResultNodeManager(container, null);
            // The repository reaches the extender as the manager's "GamesRepository" result, set
            // before the node is added and processed.
            nodes.SetResult("GamesRepository", games);
            var node = nodes.Add<RunRemoteResourceManagerExtender>();
            await node.Process();

            Assert.Null(nodes.Exception);
            Assert.Equal(1, manager.Runs);
            // Empty rather than null: with no games the extender still calls Run once, with an
            // empty bundle array.
            Assert.Empty(manager.Bundles);
        }
    }
}
