namespace Evtero.Device
{
	/// <summary>
	/// The device's vibration motor, as the platform gives it (<see cref="IPlatform.VibrationDevice"/>).
	/// A muted device ignores vibrate requests (the player turned vibration off in the settings).
	/// </summary>
	public interface IVibrationDevice
	{
		bool Mute { get; set; }

		void Vibrate(VibrateType type);

		void Cancel();
	}
}
