/*
 * Three interpolation kinds: None, Linear and Cubic, in that order.
 */
namespace Evtero.Anim
{
	public enum InterpolationMethod
	{
		None,
		Linear,
		Cubic
	}
}
