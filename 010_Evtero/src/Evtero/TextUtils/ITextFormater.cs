/*
 * Lays out text tokens into render parameters within bounds, with optional vertical clipping.
 */
using System.Collections.Generic;
using Evtero.Graphics;

namespace Evtero.TextUtils
{
    public interface ITextFormater
    {
        TextBlockRenderParameters FormatLines(IList<string> tokens, GlyphMapRenderContext context, Size bounds, bool verticalClip);
    }
}
