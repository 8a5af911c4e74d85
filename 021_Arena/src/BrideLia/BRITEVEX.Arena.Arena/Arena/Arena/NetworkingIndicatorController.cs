/*
 * Keeps a network indicator panel in step with the connection status: it subscribes to status
 * changes at initialization, unsubscribes at disposal, and redraws once immediately and again on
 * each change. Each connected status is saved in app settings, so when the link drops the panel
 * can show which kind of connection was lost.
 */
using Core.Network;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Arena.Arena.Arena
{
    public class NetworkingIndicatorController : ControllerBase
    {
        private readonly INetworkView _panel;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly IAppSettings _appSettings;

        public NetworkingIndicatorController(INetworkView panel, INetworkStatusMonitor networkStatusMonitor, IAppSettings appSettings)
        {
            _panel = panel;
            _networkStatusMonitor = networkStatusMonitor;
            _appSettings = appSettings;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            // The handler is subscribed before the first update, and the direct call paints the
            // current state without waiting for an event.
            _networkStatusMonitor.Changed += OnNetworkStatusChanged;
            UpdateConnectionIndicatorState();
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _networkStatusMonitor.Changed -= OnNetworkStatusChanged;
        }

        /// <summary>
        /// Both status arguments are ignored; the monitor's current Status is read again instead.
        /// </summary>
        private void OnNetworkStatusChanged(NetworkStatus previous, NetworkStatus current)
        {
            UpdateConnectionIndicatorState();
        }

        private void UpdateConnectionIndicatorState()
        {
            NetworkStatus networkStatus = _networkStatusMonitor.Status;
            // Only connected states are saved, so LastConnectedNetworkStatus keeps the last live
            // connection through a disconnect.
            if (networkStatus.IsConnected)
            {
                _appSettings.LastConnectedNetworkStatus = networkStatus;
            }

            // Connection values other than Wifi, Cellular and None leave the panel as it was.
            switch (networkStatus.Connection)
            {
                case NetworkConnection.Wifi:
                {
                    _panel.ShowWiFiConnected();
                    break;
                }
                case NetworkConnection.Cellular:
                {
                    _panel.Show3GConnected();
                    break;
                }
                // With no connection, the saved connection picks the look: Cellular gives the 3G
                // not-connected icon, Wifi the WiFi not-connected icon, and any other value an
                // empty panel.
                case NetworkConnection.None:
                {
                    switch (_appSettings.LastConnectedNetworkStatus.Connection)
                    {
                        case NetworkConnection.Cellular:
                        {
                            _panel.Show3GNotConnected();
                            break;
                        }
                        case NetworkConnection.Wifi:
                        {
                            _panel.ShowWiFiNotConnected();
                            break;
                        }
                        default:
                        {
                            _panel.ShowEmpty();
                            break;
                        }
                    }

                    break;
                }
            }
        }
    }
}
