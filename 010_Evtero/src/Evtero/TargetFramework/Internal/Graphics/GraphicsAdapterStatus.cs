/*
 * Adapter state; Lost is 0, so a default-initialized value reads as Lost.
 */
namespace Evtero.Graphics {
	public enum GraphicsAdapterStatus {
		Lost, Normal
	}
}
