/*
 * Lays out one line of glyphs as textured quads for a sprite batch manager. Draw works out an
 * alignment offset within the box and fills a vertex array, reused between calls, through
 * GlyphQuads. It then passes only the filled count on to the manager.
 */
namespace Evtero.Graphics
{
    public class TextRenderer
    {
        /// <summary>
        /// Only grows; entries past the current call's count keep stale vertices from earlier
        /// calls.
        /// </summary>
        private VertexPosition2DColorTexture[] _vertices = new VertexPosition2DColorTexture[0];

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        public bool Draw(TextLineRenderParameters parameters, Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, SpriteBatchManager manager)
        {
            var glyphs = parameters.Glyphs;
            // Returns false without calling the manager when there are no glyphs or no texture.
            if (glyphs == null || glyphs.Length == 0 || parameters.Texture == null)
                return false;

            int count = glyphs.Length * 4;
            if (_vertices.Length < count)
                _vertices = new VertexPosition2DColorTexture[count];

            float left = 0, top = 0;
            // Example: a box width of 100 and line bounds of 60 give left 20 when centred and 40
            // when right-aligned; other values keep 0, and the vertical switch works the same with
            // heights.
            switch (HorizontalAlignment)
            {
                case HAlignment.Center:
                    left = (size.Width - parameters.Bounds.Width) / 2f;
                    break;
                case HAlignment.Right:
                    left = size.Width - parameters.Bounds.Width;
                    break;
            }
            switch (VerticalAlignment)
            {
                case VAlignment.Center:
                    top = (size.Height - parameters.Bounds.Height) / 2f;
                    break;
                case VAlignment.Bottom:
                    top = size.Height - parameters.Bounds.Height;
                    break;
            }

            GlyphQuads(parameters, left, top, color, _vertices);
            // The count is passed because the reused array may be longer than this line needs.
            return manager.Draw(parameters.Texture, position, _vertices, count, origin, transform, color);
        }

        /// <summary>
        /// Needs non-null Glyphs and room for four vertices per glyph, written from index 0. The
        /// pen moves right by each glyph's Advance; Offset shifts only that glyph's quad, never the
        /// pen.
        /// </summary>
        public static void GlyphQuads(TextLineRenderParameters parameters, float left, float top, Color color, VertexPosition2DColorTexture[] vertices)
        {
            var glyphs = parameters.Glyphs;
            var texture = parameters.Texture;
            // Inverse sizes turn pixel rectangles into 0..1 coordinates: a source left of 32 on a
            // 256-wide texture gives u 0.125. With no texture every coordinate becomes 0.
            float inverseWidth = texture == null ? 0f : texture._inverseWidth, inverseHeight = texture == null ? 0f : texture._inverseHeight;
            float pen = left;
            for (int i = 0; i < glyphs.Length; i++)
            {
                var source = glyphs[i].Glyph.SourceRectangle;
                var offset = glyphs[i].Glyph.Offset;
                float x = pen + offset.X, y = top + offset.Y, right = x + source.Width, bottom = y + source.Height;
                float u = source.Left * inverseWidth, v = source.Top * inverseHeight;
                float u2 = source.Right * inverseWidth, v2 = source.Bottom * inverseHeight;
                // Corners run top-left, top-right, bottom-right, bottom-left, and each quad is its
                // source rectangle's size in pixels.
                vertices[i * 4] = new VertexPosition2DColorTexture(new Vector2D(x, y), color, new Vector2D(u, v));
                vertices[i * 4 + 1] = new VertexPosition2DColorTexture(new Vector2D(right, y), color, new Vector2D(u2, v));
                vertices[i * 4 + 2] = new VertexPosition2DColorTexture(new Vector2D(right, bottom), color, new Vector2D(u2, v2));
                vertices[i * 4 + 3] = new VertexPosition2DColorTexture(new Vector2D(x, bottom), color, new Vector2D(u, v2));
                pen += glyphs[i].Advance;
            }
        }
    }
}
