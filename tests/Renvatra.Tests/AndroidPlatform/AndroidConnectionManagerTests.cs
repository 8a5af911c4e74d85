/*
 * Drives AndroidConnectionManager with connectivity broadcasts and records each (previous,
 * current) pair its Changed event reports. The device starts on a non-metered network; the test
 * drops to no network and then moves to a mobile one.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using BRITEVEX.Android.Common;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.AndroidPlatform
{
    [Collection("Android device")]
    public class AndroidConnectionManagerTests
    {
        [Fact]
        public void Connectivity_broadcasts_move_the_connection_type_and_the_last_working_one()
        {
            var app = new Application();
            var connectivity = (ConnectivityManager)app.GetSystemService(Context.ConnectivityService);
            var wifi = connectivity.ActiveNetworkInfo;
            var manager = new AndroidConnectionManager(app, new global::Evtero.ThreadEnvironment(null));
            var changes = new List<(NetworkConnection, NetworkConnection)>();
            manager.Changed += (previous, current) => changes.Add((previous, current));
            try
            {
                Assert.Equal(NetworkConnection.NonMetered, manager.ConnectionType);

                // A null active network reads as None and the mobile one that follows as Metered,
                // each after its own ConnectivityAction broadcast.
                connectivity.ActiveNetworkInfo = null;
                app.SendBroadcast(new Intent(ConnectivityManager.ConnectivityAction));
                connectivity.ActiveNetworkInfo = new NetworkInfo(ConnectivityType.Mobile, true);
                app.SendBroadcast(new Intent(ConnectivityManager.ConnectivityAction));

                Assert.Equal(new[] { (NetworkConnection.NonMetered, NetworkConnection.None), (NetworkConnection.None, NetworkConnection.Metered) }, changes);
                // The last working type is the mobile one, not the None in between.
                Assert.Equal(NetworkConnection.Metered, manager.LastSucceededConnectionType);
            }
            finally
            {
                // The device's original network is put back and the manager disposed even when an
                // assertion fails, so later tests in the collection see the starting state.
                connectivity.ActiveNetworkInfo = wifi;
                manager.Dispose();
            }
        }
    }
}
