/*
 * One laid-out text line: its glyphs with their advances, a line advance, a texture and its
 * bounds.
 */
namespace Evtero.Graphics {
	public struct TextLineRenderParameters {
		public GlyphRenderParameters[] Glyphs;
		public int LineAdvance;
		public Texture2D Texture;
		public Size Bounds;
	}
}
