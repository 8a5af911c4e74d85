using System.Collections.Generic;

namespace Evtero.Glyph
{
    /// <summary>
    /// The markup creators text renderers are given: DefaultMarkup[0] shows text as written (what a player types),
    /// DefaultMarkup[1] reads colour tags (texts the game's people write, as the VIP manager's chat messages).
    /// </summary>
    public static class MarkUpCollection
    {
        public static readonly IReadOnlyList<IMarkupCreator> DefaultMarkup = new IMarkupCreator[]
        {
            new PlainMarkupCreator(),
            new ColorTagMarkupCreator()
        };
    }
}
