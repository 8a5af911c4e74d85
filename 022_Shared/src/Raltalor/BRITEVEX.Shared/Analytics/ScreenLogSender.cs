/*
 * Sends a client install event with the display's width, height, screen density and aspect ratio,
 * in the "loading" funnel.
 */
using System.Globalization;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics
{
	public class ScreenLogSender : IScreenLogSender
	{
		public ScreenLogSender(IDeviceInfo deviceInfo, Game game, BRITEVEX.Analytics.RenvatraAnalytics analytics)
		{
			DeviceInfo = deviceInfo;
			Game = game;
			Analytics = analytics;
		}

		public virtual void Send()
		{
			var width = Game.GameView.CurrentDisplayMode.Width;
			var height = Game.GameView.CurrentDisplayMode.Height;
			var density = DeviceInfo.ScreenDensity.ToString();
			// Uses three decimal places; 1920 by 1080 gives "1.778". It is formatted with the
			// current culture, while width and height use the invariant culture. A zero height
			// gives infinity or NaN text rather than an exception.
			var aspectRatio = string.Format("{0:F3}", (float) width/(float) height);
			// The install source is always "not applicable" in this base implementation.
			Analytics.LogEvent(Analytics.CreateEventBuilder(ES.ClientInstallEvent("not applicable",
				width.ToString(CultureInfo.InvariantCulture), height.ToString(CultureInfo.InvariantCulture), density, aspectRatio))
				.ApplyFunnel("loading")
				.Build());
		}

		protected readonly Game Game;
		protected readonly IDeviceInfo DeviceInfo;
		protected readonly BRITEVEX.Analytics.RenvatraAnalytics Analytics;
	}
}
