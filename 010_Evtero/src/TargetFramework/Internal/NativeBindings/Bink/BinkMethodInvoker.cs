/*
 * Two Bink surface formats, Surface24 at 0 and Surface32a at 1.
 */
using Evtero.Graphics;

namespace Evtero.Internal.NativeBindings.Bink {
	public enum BinkSurfaceFormat {
		Surface24,
		Surface32a,
	}
}
