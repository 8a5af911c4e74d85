using Evtero.Device;

namespace Evtero.Android
{
	public sealed partial class Platform
	{
		private AndroidVibrationDevice _vibrationDevice;

		/// <summary>The activity's vibrator (the system's vibrator service), made on first use.</summary>
		public IVibrationDevice VibrationDevice
		{
			get { return _vibrationDevice ?? (_vibrationDevice = new AndroidVibrationDevice(_activity)); }
		}
	}
}
