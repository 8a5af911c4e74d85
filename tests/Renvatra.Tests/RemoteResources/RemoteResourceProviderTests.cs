/*
 * Checks RemoteResourceProvider with the experimental list format, and NetworkConnectionMonitor.
 * The provider's HttpClient factory wraps one handler that answers every request with a set status
 * and body and records the address asked for. Initialize fills the per-bundle lists that
 * GetRemoteResources serves. The monitor is driven through a connection manager whose events the
 * test raises, and the resource manager records only download-mode switches.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Machines.Logic;
using RemoteResources;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.RemoteResources
{
    public class RemoteResourceProviderTests
    {
        /// <summary>
        /// Status and Body can be changed between calls. A null Body is sent as an empty string.
        /// </summary>
        private class Handler : HttpMessageHandler
        {
            public HttpStatusCode Status = HttpStatusCode.OK;
            public string Body;
            public Uri Requested;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requested = request.RequestUri;
                return Task.FromResult(new HttpResponseMessage(Status) { Content = new StringContent(Body ?? "") });
            }
        }

        // The experimental provider's own list format (its DtoFactory), served at a fixed address.
        private class Provider : RemoteResourceProvider<int, RemoteResource>
        {
            /// <summary>
            /// Passing false for disposeHandler lets every client the factory creates share the
            /// handler without disposing it.
            /// </summary>
            public Provider(Handler handler) : base(() => new HttpClient(handler, false), RemoteResourceProviderExperimental.DtoFactory) { }

            public override string RemoteResourcesUrl => "http://127.0.0.1/resources/1.0/android/720.json";
        }

        /// <summary>
        /// One bundle, game 7, holding one 100-byte package, game7.zip at version 3.
        /// </summary>
        private const string List = "{\"result\":[{\"game_id\":7,\"resources\":[{\"package_name\":\"game7.zip\",\"resource_version\":\"3\",\"url\":\"http://127.0.0.1/game7.zip\",\"size\":100}]}]}";

        [Fact]
        public async Task Initialize_ReadsTheListAndHandsOutCopiesOfABundlesResources()
        {
            var handler = new Handler { Body = List };
            var provider = new Provider(handler);

            // Before Initialize, a bundle's list is empty, not null.
            Assert.Empty(provider.GetRemoteResources(7));
            await provider.Initialize();

            // The only request goes to RemoteResourcesUrl.
            Assert.Equal(provider.RemoteResourcesUrl, handler.Requested.ToString());
            var resource = Assert.Single(provider.GetRemoteResources(7));
            // package_name becomes FileName, resource_version becomes ResourceVersion, size
            // becomes Size and game_id becomes BundleId.
            Assert.Equal(("game7.zip", "3", 100, 7), (resource.FileName, resource.ResourceVersion, resource.Size, resource.BundleId));
            resource.Offset = 100;
            // Changing the returned resource leaves the provider's own copy at offset 0, so each
            // call hands out fresh copies.
            Assert.Equal(0, provider.GetRemoteResources(7)[0].Offset);
            // A bundle missing from the list gives an empty list.
            Assert.Empty(provider.GetRemoteResources(8));
        }

        [Fact]
        public async Task Initialize_FailedDownloadThrowsAndKeepsTheListReadBefore()
        {
            var handler = new Handler { Body = List };
            var provider = new Provider(handler);
            await provider.Initialize();

            handler.Status = HttpStatusCode.InternalServerError;
            // A 500 answer makes Initialize throw HttpRequestException, and the list read earlier
            // is kept.
            await Assert.ThrowsAsync<HttpRequestException>(() => provider.Initialize());
            Assert.Single(provider.GetRemoteResources(7));
        }

        private class ConnectionManager : INetworkConnectionManager
        {
            public event NetworkConnectionChangedDelegate Changed = (p, c) => { };
            public event ProxyChangedDelegate ProxyChanged = (h, p) => { };
            public NetworkConnection LastSucceededConnectionType => NetworkConnection.None;
            public NetworkConnection ConnectionType => NetworkConnection.None;
            public void CheckConnection() { }
            /// <summary>
            /// Raise fires Changed with None as the previous connection and the given one as the
            /// current.
            /// </summary>
            public void Raise(NetworkConnection current) => Changed(NetworkConnection.None, current);
        }

        /// <summary>
        /// Only SwitchDownloadMode is recorded. Every other call throws, so the test fails if the
        /// monitor calls anything else.
        /// </summary>
        private class Manager : IRemoteResourceManager<int, RemoteResource>
        {
            public readonly List<DownloadMode> Modes = new List<DownloadMode>();
            public void SwitchDownloadMode(DownloadMode downloadMode) => Modes.Add(downloadMode);
            public void Run(RemoteResourceBundle<int, RemoteResource>[] bundles, IEnumerable<int> pendingBundleIds, IEnumerable<int> lockedBundleIds, bool preDownloadNextLocked = false, int nextUnlockedBundleId = 0) => throw new NotSupportedException();
            public void ProcessNewBundles(RemoteResourceBundle<int, RemoteResource>[] newBundles, IEnumerable<int> newPendingBundleIds, IEnumerable<int> newLockedBundleIds) => throw new NotSupportedException();
            public void ProcessNewUnlockedBundles(IEnumerable<int> newLockedBundleIds, bool preDownloadNextLocked = false, int nextUnlockedBundleId = 0) => throw new NotSupportedException();
            public bool IsDownloaded(int bundleId) => throw new NotSupportedException();
            public RemoteResourceStatus GetStatus(int bundleId, bool withSize = false) => throw new NotSupportedException();
            public bool Update(int bundleId) => throw new NotSupportedException();
            public void Delete(int bundleId) => throw new NotSupportedException();
            public void DownloadOrPrioritize(int bundleId, bool ensureAllowedInLimitedMode) => throw new NotSupportedException();
            public void CancelDownload(int bundleId) => throw new NotSupportedException();
            public int[] GetAllBundeIds() => throw new NotSupportedException();
            public void Dispose() { }
        }

        [Fact]
        public void NetworkConnectionMonitor_SwitchesTheDownloadModePerConnection()
        {
            var connections = new ConnectionManager();
            var manager = new Manager();
            using (new NetworkConnectionMonitor(connections, null, manager, new RootEventAggregator()))
            {
                connections.Raise(NetworkConnection.NonMetered);
                connections.Raise(NetworkConnection.Metered);
                connections.Raise(NetworkConnection.None);
            }
            // Raised after the monitor is disposed, and not recorded, so Dispose detaches the
            // monitor from Changed.
            connections.Raise(NetworkConnection.NonMetered);

            // NonMetered maps to Unlimited, Metered to Limited and None to Restricted, in the
            // order raised.
            Assert.Equal(new[] { DownloadMode.Unlimited, DownloadMode.Limited, DownloadMode.Restricted }, manager.Modes);
        }
    }
}
