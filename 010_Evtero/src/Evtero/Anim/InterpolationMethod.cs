namespace Evtero.Anim
{
	/// <summary>How an animation frame's value runs to the next frame's: held, straight or along a cubic curve.</summary>
	public enum InterpolationMethod
	{
		None,
		Linear,
		Cubic
	}
}
