/*
 * Wraps another IIdService and passes every call through to it. The only change is that the
 * carrier in a filled identification comes from the current network connection.
 */
using System.Threading.Tasks;
using Core.Network;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Auth;

namespace BRITEVEX.Shared
{
    public class IdServiceDecorator : IIdService
    {
        private readonly IIdService _idService;
        private readonly IDeviceInfo _deviceInfo;
        private readonly INetworkStatusMonitor _networkStatusMonitor;

        public IdServiceDecorator(
            IIdService idService,
            IDeviceInfo deviceInfo,
            INetworkStatusMonitor networkStatusMonitor)
        {
            _idService = idService;
            _deviceInfo = deviceInfo;
            _networkStatusMonitor = networkStatusMonitor;
        }

        public async Task FillIdentificationAsync(IDeviceIdentification identification)
        {
            // The inner service fills the identification first, and the carrier is written
            // afterwards, so any carrier value set by the inner service is always overwritten.
            await _idService.FillIdentificationAsync(identification);

            //optimized id service should not take carrier, it's network related info
            identification.Carrier = GetCarrier();
        }

        public string CalculateFootprint()
        {
            return _idService.CalculateFootprint();
        }

        public string GetCarrier()
        {
            // Wi-Fi gives "WiFi". Cellular gives the device's carrier name, or "N/A" when that
            // name is null, empty or only whitespace. No connection, and any other connection
            // type, give "N/A".
            var connectionType = _networkStatusMonitor.Status.Connection;
            // connection type "Interface States"
            switch (connectionType)
            {
                case NetworkConnection.Wifi: // Network interface is Wi-Fi
                    return "WiFi";
                case NetworkConnection.No: // No network interface
                    return "N/A";
                case NetworkConnection.Cellular: // Is Cellular network interface
                    var carrier = _deviceInfo.Carrier;
                    return !string.IsNullOrWhiteSpace(carrier)
                        ? carrier
                        : "N/A";
                default:
                    return "N/A";
            }
        }
    }
}
