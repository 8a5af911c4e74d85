/*
 * Creates the Android vibration device on first access and reuses it afterwards.
 */
using Evtero.Device;

namespace Evtero.Android
{
	public sealed partial class Platform
	{
		private AndroidVibrationDevice _vibrationDevice;

		public IVibrationDevice VibrationDevice
		{
			get { return _vibrationDevice ?? (_vibrationDevice = new AndroidVibrationDevice(_activity)); }
		}
	}
}
