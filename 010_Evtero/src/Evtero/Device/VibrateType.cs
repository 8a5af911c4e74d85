/*
 * Kinds of vibration; only Default is defined.
 */
namespace Evtero.Device
{
	public enum VibrateType
	{
		Default = 0,
	}
}
