/*
 * Contract for a vibration device that can pulse, be cancelled or be muted.
 */
namespace Evtero.Device
{
	public interface IVibrationDevice
	{
		bool Mute { get; set; }

		void Vibrate(VibrateType type);

		void Cancel();
	}
}
