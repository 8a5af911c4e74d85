using System.Collections.Generic;
using Evtero.Graphics;

namespace Evtero.TextUtils
{
    /// <summary>Arranges the tokens of a text into the lines of a block of the given bounds.</summary>
    public interface ITextFormater
    {
        TextBlockRenderParameters FormatLines(IList<string> tokens, GlyphMapRenderContext context, Size bounds, bool verticalClip);
    }
}
