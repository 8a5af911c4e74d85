/*
 * Wraps another IIdService and passes footprint calculation straight through. Identification is
 * first filled by the inner service, and then Carrier is replaced with a value derived from the
 * current network connection.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Env;
using Core.Network;

namespace SYDENOR.Common.Network
{
	public class IdServiceWithNetworkDecorator : IIdService
	{
		private readonly IIdService _idService;
		private readonly IDeviceInfo _deviceInfo;
		private readonly INetworkStatusMonitor _networkStatusMonitor;

		public IdServiceWithNetworkDecorator(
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
			await _idService.FillIdentificationAsync(identification);

			// This runs after the inner fill, so it overrides any carrier the inner service wrote.
			identification.Carrier = GetCarrier();
		}

		public string CalculateFootprint()
		{
			return _idService.CalculateFootprint();
		}

		public string GetCarrier()
		{
			switch (_networkStatusMonitor.Status.Connection)
			{
				case global::Core.Network.NetworkConnection.WiFi:
					return "WiFi";
				case global::Core.Network.NetworkConnection.None:
					return "N/A";
				// On cellular, the device's carrier name is used when it is not blank. WiFi
				// reports "WiFi", and no connection, a blank carrier or any other connection type
				// gives "N/A".
				case global::Core.Network.NetworkConnection.Cellular:
					if (!string.IsNullOrWhiteSpace(_deviceInfo.Carrier))
					{
						return _deviceInfo.Carrier;
					}
					return "N/A";
				default:
					return "N/A";
			}
		}
	}
}
