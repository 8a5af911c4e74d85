namespace Evtero.Device.NullDevice
{
	/// <summary>
	/// The vibration device of a platform that has no vibration motor: it keeps the mute flag, and a vibration
	/// asked of it has nothing to run. The settings hide the vibration switch when the platform gives this device.
	/// </summary>
	public sealed class NullVibrationDevice : IVibrationDevice
	{
		public static readonly NullVibrationDevice Instance = new NullVibrationDevice();

		public bool Mute { get; set; }

		public void Vibrate(VibrateType type)
		{
			// no motor: nothing to run
		}

		public void Cancel()
		{
			// no motor: nothing runs
		}
	}
}
