/*
 * Contract for a source that supplies a PolylineSheet.
 */
using Evtero.Graphics;

namespace Evtero.Content {
	public interface IPolylineSheetProvider {
		PolylineSheet GetPolylineSheet();
	}
}
