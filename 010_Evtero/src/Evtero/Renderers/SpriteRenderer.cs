using Evtero.Graphics;
using Evtero.Sprite;

namespace Evtero.Renderers
{
    /// <summary>
    /// Shows one frame of a sprite frame sheet in a box of Size, placed by StretchMode and the alignments.
    /// Keeps that state; draws no pixels (a stand-in for the GL renderer).
    /// </summary>
    public class SpriteRenderer : AbstractSpriteRenderer
    {
        public Size Size { get; set; }

        public StretchMode StretchMode { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        /// <summary>Whether the stretch may scale the sprite up, down or both (Both unless set).</summary>
        public StretchDirection StretchDirection { get; set; }

        /// <summary>Whether what falls outside the Size box is cut off.</summary>
        public bool ClipToBounds { get; set; }
    }
}
