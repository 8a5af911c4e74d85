/*
 * Tweens Vector2D values linearly, start + (end - start) * progress, through one static delegate
 * shared by every instance.
 */
using Evtero;

namespace SYDENOR.Common.TinyTween
{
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
