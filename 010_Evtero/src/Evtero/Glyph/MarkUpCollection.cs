/*
 * Default list of markup creators: the plain creator that keeps text unchanged, and the color-tag
 * parser.
 */
using System.Collections.Generic;

namespace Evtero.Glyph
{
    public static class MarkUpCollection
    {
        public static readonly IReadOnlyList<IMarkupCreator> DefaultMarkup = new IMarkupCreator[]
        {
            new PlainMarkupCreator(),
            new ColorTagMarkupCreator()
        };
    }
}
