namespace Evtero.Scene.V3
{
    /// <summary>A block of text whose glyph map is rendered from a TrueType font, wrapped at the node's width.</summary>
    public class MultilineTtfTextNode : TextBlockRendererNode
    {
        public MultilineTtfTextNode(Game game) : base(game)
        {
        }
    }
}
