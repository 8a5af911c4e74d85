namespace Evtero.Anim
{
	/// <summary>The easing of time between two animation frames (ActionBuilder keeps one builder per value).</summary>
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
