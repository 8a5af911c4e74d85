/*
 * Immutable set of four safe insets around a display cutout. None and the default struct value
 * both have all four insets at zero, which is exactly when IsEmpty is true.
 */
namespace Evtero.Platform
{
	public struct DisplayCutout
	{
		public static readonly DisplayCutout None = new DisplayCutout(0, 0, 0, 0);

		public DisplayCutout(int safeInsetLeft, int safeInsetTop, int safeInsetRight, int safeInsetBottom)
		{
			SafeInsetLeft = safeInsetLeft;
			SafeInsetTop = safeInsetTop;
			SafeInsetRight = safeInsetRight;
			SafeInsetBottom = safeInsetBottom;
		}

		public int SafeInsetLeft { get; private set; }

		public int SafeInsetTop { get; private set; }

		public int SafeInsetRight { get; private set; }

		public int SafeInsetBottom { get; private set; }

		public bool IsEmpty
		{
			get { return SafeInsetLeft == 0 && SafeInsetTop == 0 && SafeInsetRight == 0 && SafeInsetBottom == 0; }
		}
	}
}
