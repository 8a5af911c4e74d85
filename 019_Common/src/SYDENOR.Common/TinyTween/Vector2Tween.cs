using Evtero;

namespace SYDENOR.Common.TinyTween
{
	/// <summary>A tween of a 2D vector, lerped component by component.</summary>
	public class Vector2Tween : Tween<Vector2D>
	{
		private static Vector2D Lerp(Vector2D start, Vector2D end, float progress)
		{
			return start + (end - start) * progress;
		}

		private static readonly LerpFunc<Vector2D> LerpFunc = Lerp;

		public Vector2Tween()
			: base(LerpFunc)
		{
		}
	}
}
