/*
 * Pairs a Glyph with its integer advance for rendering.
 */
namespace Evtero.Graphics {
	public struct GlyphRenderParameters {
		public Glyph Glyph;
		public int Advance;
	}
}
