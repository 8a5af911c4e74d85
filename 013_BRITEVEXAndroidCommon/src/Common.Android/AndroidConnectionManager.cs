/*
 * Tracks the device's network type and HTTP proxy and raises Changed or ProxyChanged on the main
 * thread when either differs from the stored value. A broadcast receiver registered in the
 * constructor turns system connectivity and proxy intents into calls to CheckConnection and
 * OnProxyChanged. Those calls compare the new value at once, but the stored fields are written
 * inside MarshalAsync before the event fires. Dispose must be called to unregister the receiver.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using JSystem = Java.Lang.JavaSystem;
using Evtero;
using SYDENOR.Common.Network;
using XLog;
using Exception = System.Exception;

namespace BRITEVEX.Android.Common
{
    public class AndroidConnectionManager : INetworkConnectionManager, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("NetworkConnectionManager");

        private readonly Context _context;
        private readonly IThreadEnvironment _mainThreadEnvironment;
        private readonly ConnectivityManager _connectivityManager;
        private readonly ConnectivityChangeBroadcastReceiver _receiver;

        private NetworkConnection _currentConnectionType;
        private NetworkConnection _lastSucceededConnectionType = NetworkConnection.None;
        private Tuple<string, int> _proxySettings;

        /// <summary>
        /// The proxy settings and connection type are read before the receiver is registered, so
        /// early broadcasts are compared against real values rather than defaults.
        /// </summary>
        public AndroidConnectionManager(Context context, IThreadEnvironment mainThreadEnvironment)
        {
            _context = context;
            _mainThreadEnvironment = mainThreadEnvironment;
            _connectivityManager = (ConnectivityManager) context.GetSystemService(Context.ConnectivityService);
            _receiver = new ConnectivityChangeBroadcastReceiver();
            _receiver.ConnectivityChanged += OnConnectivityChanged;
            _receiver.ProxyChanged += OnProxyChanged;
            _proxySettings = GetProxySettings(_context);
            _currentConnectionType = GetNetworkConnection();
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(ConnectivityManager.ConnectivityAction);
            intentFilter.AddAction(Proxy.ProxyChangeAction);
            intentFilter.AddAction(WifiManager.WifiStateChangedAction);
            _context.RegisterReceiver(_receiver, intentFilter);
        }

        /// <summary>
        /// Unsubscribes before unregistering, then disposes the ConnectivityManager, so the
        /// instance cannot be used after Dispose.
        /// </summary>
        public void Dispose()
        {
            _receiver.ConnectivityChanged -= OnConnectivityChanged;
            _receiver.ProxyChanged -= OnProxyChanged;
            _context.UnregisterReceiver(_receiver);
            _connectivityManager.Dispose();
        }

        /// <summary>
        /// Both events start with an empty delegate, so Invoke works with no subscribers.
        /// </summary>
        public event NetworkConnectionChangedDelegate Changed = delegate { };
        public event ProxyChangedDelegate ProxyChanged = delegate { };

        public NetworkConnection LastSucceededConnectionType
        {
            get { return _lastSucceededConnectionType; }
        }

        public NetworkConnection ConnectionType
        {
            get { return _currentConnectionType; }
        }

        /// <summary>
        /// Can be called directly to poll; it takes the same path as a connectivity broadcast.
        /// </summary>
        public void CheckConnection()
        {
            var connType = GetNetworkConnection();
            OnConnectionChanged(connType);
        }

        private void OnConnectionChanged(NetworkConnection connType)
        {
            // This compares against the stored type, which only updates after the marshalled
            // action runs, so two quick identical changes can both pass this check.
            if (connType == _currentConnectionType) return;

            // Only a real connection is remembered as the last success. For example Metered then
            // None leaves LastSucceededConnectionType at Metered.
            if (connType == NetworkConnection.NonMetered || connType == NetworkConnection.Metered)
                _lastSucceededConnectionType = connType;

            Log.Trace(string.Format("Network connection changed: old = {0}, new = {1}.", _currentConnectionType, connType));

            _mainThreadEnvironment.MarshalAsync(() =>
            {
                var oldConnType = _currentConnectionType;
                _currentConnectionType = connType;
                // Clearing the proxy cache makes the next OnProxyChanged compare against null, so
                // it always raises ProxyChanged once after a network change.
                _proxySettings = null;
                Changed.Invoke(oldConnType, connType);
            });
        }

        /// <summary>
        /// A null or disconnected active network gives None, Wi-Fi gives NonMetered, and any other
        /// type, such as mobile, gives Metered.
        /// </summary>
        private NetworkConnection GetNetworkConnection()
        {
            NetworkInfo networkInfo = _connectivityManager.ActiveNetworkInfo;
            if (networkInfo == null || !networkInfo.IsConnectedOrConnecting) return NetworkConnection.None;
            ConnectivityType type = networkInfo.Type;
            if (type == ConnectivityType.Wifi) return NetworkConnection.NonMetered;
            return NetworkConnection.Metered;
        }

        private void OnConnectivityChanged()
        {
            CheckConnection();
        }

        private void OnProxyChanged()
        {
            var settings = GetProxySettings(_context);
            // Tuple.Equals compares host and port by value, so a broadcast with the same host and
            // port raises no event.
            if (settings.Equals(_proxySettings)) return;
            _mainThreadEnvironment.MarshalAsync(() =>
            {
                _proxySettings = settings;
                ProxyChanged.Invoke(settings.Item1, settings.Item2);
            });
        }

        /// <summary>
        /// Before Ice Cream Sandwich the deprecated Proxy getters are used; later versions read the
        /// Java http.proxyHost and http.proxyPort properties. A port of "8080" gives 8080, and a
        /// missing or non-numeric port gives -1. The host may be null.
        /// </summary>
        public static Tuple<string, int> GetProxySettings(Context context)
        {
            string host;
            int port;
            if (Build.VERSION.SdkInt < BuildVersionCodes.IceCreamSandwich)
            {
                host = Proxy.GetHost(context);
                port = Proxy.GetPort(context);
            }
            else
            {
                host = JSystem.GetProperty("http.proxyHost");
                var portStr = JSystem.GetProperty("http.proxyPort");
                if (string.IsNullOrEmpty(portStr) || !int.TryParse(portStr, out port))
                    port = -1;
            }
            return new Tuple<string, int>(host, port);
        }

        public class ConnectivityChangeBroadcastReceiver : BroadcastReceiver
        {
            public event Action ConnectivityChanged = delegate { };
            public event Action ProxyChanged = delegate { };
            public event Action WifiStateChanged = delegate { };

            /// <summary>
            /// Broadcasts without an action are ignored. Extras are logged as key=value pairs
            /// joined by commas before the action picks one event; unknown actions raise none.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                if (string.IsNullOrEmpty(intent.Action)) return;
                if (intent.Extras != null)
                    Log.Info(string.Format("ConnectivityChangeBroadcastReceiver: Action = {0}, Extras = Bundle[{{{1}}}]",
                        intent.Action, string.Join(", ",
                            intent.Extras.KeySet().Select(k => string.Format("{0}={1}", k, intent.Extras.Get(k))))));
                switch (intent.Action)
                {
                    case ConnectivityManager.ConnectivityAction:
                        ConnectivityChanged();
                        break;
                    case Proxy.ProxyChangeAction:
                        ProxyChanged();
                        break;
                    case WifiManager.WifiStateChangedAction:
                        WifiStateChanged();
                        break;
                }
            }
        }
    }
}
