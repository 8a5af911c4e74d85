/*
 * Quintic ease-in-out curve, 16p^5 below 0.5 and mirrored above it: 0.25 gives 0.015625, 0.5 gives
 * 0.5, and 1 gives 1.
 */
namespace SYDENOR.Common.TinyTween
{
	public static class ScaleFuncs
	{
		public static readonly ScaleFunc QuinticEaseInOut = QuinticEaseInOutImpl;

		private static float QuinticEaseInOutImpl(float progress)
		{
			if (progress < 0.5f)
			{
				return 16f * progress * progress * progress * progress * progress;
			}
			var f = 2f * progress - 2f;
			return 0.5f * f * f * f * f * f + 1f;
		}
	}
}
