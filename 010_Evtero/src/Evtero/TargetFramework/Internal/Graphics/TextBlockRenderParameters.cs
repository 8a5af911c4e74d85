/*
 * A laid-out text block: its lines, a vertical justify value and its bounds.
 */
namespace Evtero.Graphics {
	public struct TextBlockRenderParameters {
		public TextLineRenderParameters[] Lines;
		public float VerticalJustify;
		public Size Bounds;
	}
}
