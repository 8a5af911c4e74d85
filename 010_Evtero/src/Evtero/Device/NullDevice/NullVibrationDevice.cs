/*
 * Vibration device that does nothing, with a shared Instance; Mute is only stored.
 */
namespace Evtero.Device.NullDevice
{
	public sealed class NullVibrationDevice : IVibrationDevice
	{
		public static readonly NullVibrationDevice Instance = new NullVibrationDevice();

		public bool Mute { get; set; }

		public void Vibrate(VibrateType type)
		{
		}

		public void Cancel()
		{
		}
	}
}
