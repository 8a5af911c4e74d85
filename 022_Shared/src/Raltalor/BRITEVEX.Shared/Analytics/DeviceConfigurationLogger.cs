/*
 * Logs one device configuration event with RAM size, display size, install source and supported
 * ABIs.
 */
using System;
using System.Linq;
using Evtero;
using SYDENOR.Common;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics
{
	public class DeviceConfigurationLogger : IDeviceConfigurationLogger
	{
		private readonly IDeviceRawInfo _deviceInfo;
		private readonly IRenvatraAnalytics _analytics;
		private readonly Game _game;

		public DeviceConfigurationLogger(IDeviceRawInfo deviceRawInfo, Game game, IRenvatraAnalytics analytics)
		{
			_deviceInfo = deviceRawInfo;
			_game = game;
			_analytics = analytics;
		}

		public void Send()
		{
			// Divides bytes by 1024^3 and rounds to two decimal places. For example, 3221225472
			// bytes gives 3, sent as "3 Gb".
			double roundedRamInGb = Math.Round(_deviceInfo.TotalMemory/1073741824d, 2);
			var RAM = string.Format("{0} Gb", roundedRamInGb);
			var resolution = _game.GameView.CurrentDisplayMode.Size;
			var resStr = string.Format("{0:x}", resolution);
			var androidSupportedAbis = string.Join(",", _deviceInfo.SupportedAbis);
			_analytics.LogEvent(ES.DeviceConfigurationEvent(RAM, resStr, GetInstallSource(), androidSupportedAbis));
		}

		/// <summary>
		/// Virtual so subclasses can supply the platform's install source. The base version returns
		/// fixed text.
		/// </summary>
		protected virtual string GetInstallSource()
		{
			return "not applicable";
		}
	}
}
