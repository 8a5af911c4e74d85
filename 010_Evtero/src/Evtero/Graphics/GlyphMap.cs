/*
 * Glyph map backed by a prebuilt texture and by tables from a provider. Glyphs and kerning are
 * looked up in dictionaries, and an absent character gives null or zero instead of throwing.
 */
using System.Collections.Generic;
using Evtero.Content;

namespace Evtero.Graphics
{
    public class GlyphMap : AbstractGlyphMap
    {
        private readonly Texture2D _texture;
        private readonly Dictionary<int, Glyph> _glyphs;
        private readonly Dictionary<uint, int> _kernings;
        private readonly int _lineHeight;
        private readonly int _baseOffset;

        public GlyphMap(IGraphicsDevice graphicsDevice, IGlyphMapProvider provider, Texture2D texture)
            : base(graphicsDevice)
        {
            _texture = texture;
            // Null tables from the provider become empty ones, so later lookups need no null
            // checks.
            _glyphs = provider.Glyphs ?? new Dictionary<int, Glyph>();
            _kernings = provider.Kernings ?? new Dictionary<uint, int>();
            _lineHeight = provider.LineHeight;
            _baseOffset = provider.Base;
        }

        public override Texture2D Texture
        {
            get { return _texture; }
        }

        public override int LineHeight
        {
            get { return _lineHeight; }
        }

        public override int BaseOffset
        {
            get { return _baseOffset; }
        }

        /// <summary>
        /// Keyed by the character's code; a character without an entry gives null.
        /// </summary>
        public override Glyph this[char index]
        {
            get
            {
                Glyph glyph;
                return _glyphs.TryGetValue(index, out glyph) ? glyph : null;
            }
        }

        public override int GetKerningValue(int first, int second)
        {
            int value;
            // The pair is packed into one key with the first code in the high 16 bits: 'A' (65)
            // then 'V' (86) gives 65 << 16 | 86 = 4259926. A pair without an entry gives 0.
            return _kernings.TryGetValue(((uint)first << 16) | (uint)(second & 0xFFFF), out value) ? value : 0;
        }

        public override bool ContainsGlyphs(string text)
        {
            // Empty text counts as fully covered.
            foreach (var c in text)
                if (!_glyphs.ContainsKey(c))
                    return false;
            return true;
        }

        public override Glyph[] WarmUp(string text)
        {
            // Nothing is rendered here; characters without a glyph are simply left out.
            var result = new List<Glyph>(text.Length);
            foreach (var c in text)
            {
                var glyph = this[c];
                if (glyph != null)
                    result.Add(glyph);
            }
            return result.ToArray();
        }
    }
}
