namespace SYDENOR.Common.TinyTween
{
	/// <summary>Scale functions for tweens: map the share of time passed (0..1) to the share of the change made.</summary>
	public static class ScaleFuncs
	{
		/// <summary>Fifth-power ease in the first half, ease out in the second.</summary>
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
