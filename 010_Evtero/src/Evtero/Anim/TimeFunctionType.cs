/*
 * Six time function kinds, from Linear at 0 to ParametricQuadOut at 5.
 */
namespace Evtero.Anim
{
	public enum TimeFunctionType
	{
		Linear,
		CubicBezier,
		QuadIn,
		QuadOut,
		ParametricQuadIn,
		ParametricQuadOut
	}
}
