/*
 * Turns the device's network state into a download mode for the remote resource manager. With no
 * connection, downloads are restricted; a metered connection limits them, and a non-metered one
 * allows them without limit. The monitor listens to the connection manager's Changed event and
 * requests a connection check at construction and again on each app resume. Dispose stops it
 * listening to Changed.
 */
using System;
using Evtero;
using RemoteResources;
using SYDENOR.Common.Network;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class NetworkConnectionMonitor : IDisposable
    {
        private readonly INetworkConnectionManager _networkConnectionManager;
        private readonly Game _game;
        private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;

        public NetworkConnectionMonitor(INetworkConnectionManager networkConnectionManager, Game game, IRemoteResourceManager<int, RemoteResource> remoteResourceManager, RootEventAggregator eventAggregator)
        {
            _networkConnectionManager = networkConnectionManager;
            _game = game;
            _remoteResourceManager = remoteResourceManager;
            _networkConnectionManager.Changed += OnNetworkConnectionManagerChanged;
            _networkConnectionManager.CheckConnection();
            // The handler gets the monitor as o instead of capturing this, so the lambda itself
            // holds no reference to the monitor.
            eventAggregator.AppResumed.WeakSubscribe(this, (o, v) => o.OnAppResumed());
        }

        private void OnAppResumed()
        {
            _networkConnectionManager.CheckConnection();
        }

        public void Dispose()
        {
            _networkConnectionManager.Changed -= OnNetworkConnectionManagerChanged;
        }

        private void OnNetworkConnectionManagerChanged(NetworkConnection previous, NetworkConnection current)
        {
            _remoteResourceManager.SwitchDownloadMode(ToDownloadMode(current));
        }

        private DownloadMode ToDownloadMode(NetworkConnection connection)
        {
            switch (connection)
            {
                case NetworkConnection.None:
                    return DownloadMode.Restricted;
                case NetworkConnection.NonMetered:
                    return DownloadMode.Unlimited;
                case NetworkConnection.Metered:
                    return DownloadMode.Limited;
                default:
                    // Any NetworkConnection value other than these three throws, so a new enum
                    // member needs its own case here.
                    throw new ArgumentOutOfRangeException("connection");
            }
        }
    }
}
