/*
 * Limits scaling to both directions, to shrinking only, or to enlarging only.
 */
namespace Evtero.Graphics {
	public enum DimensionSourceScale {
		Both,
		DownOnly,
		UpOnly
	}
}
