namespace Evtero.Device
{
	/// <summary>
	/// The kinds of vibration the game asks the device for (VibrateData carries it as an int).
	/// </summary>
	public enum VibrateType
	{
		Default = 0,
	}
}
