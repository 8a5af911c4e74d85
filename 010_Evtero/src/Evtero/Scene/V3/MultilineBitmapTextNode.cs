namespace Evtero.Scene.V3
{
    /// <summary>A block of text shown with a bitmap glyph map of the art, wrapped at the node's width.</summary>
    public class MultilineBitmapTextNode : TextBlockRendererNode
    {
        public MultilineBitmapTextNode(Game game) : base(game)
        {
        }
    }
}
