/*
 * Exposes a contrast scale that can be read and written.
 */
namespace Evtero.Graphics {
	public interface IContrast {
		float ContrastScale {
			get;
			set;
		}
	}
}
