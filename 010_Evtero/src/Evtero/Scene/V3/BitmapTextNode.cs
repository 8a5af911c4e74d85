namespace Evtero.Scene.V3
{
    /// <summary>A line of text shown with a bitmap glyph map of the art.</summary>
    public class BitmapTextNode : TextRendererNode
    {
        public BitmapTextNode(Game game) : base(game)
        {
        }
    }
}
