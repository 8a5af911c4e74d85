namespace Evtero.Scene.V3
{
    /// <summary>A line of text whose glyph map is rendered from a TrueType font (user names and other free text).</summary>
    public class TtfTextNode : TextRendererNode
    {
        public TtfTextNode(Game game) : base(game)
        {
        }
    }
}
