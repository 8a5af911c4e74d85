/*
 * Tells whether a touch came from a finger or from a mouse.
 */
namespace Evtero.Input
{
	public enum TouchDeviceType
	{
		Finger,
		Mouse
	}
}
