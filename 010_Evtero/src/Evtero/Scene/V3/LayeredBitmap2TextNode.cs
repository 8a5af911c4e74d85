namespace Evtero.Scene.V3
{
    /// <summary>A line of bitmap text of the art drawn in 2 stacked glyph-map layers (the scene's art gives the layers).</summary>
    public class LayeredBitmap2TextNode : BitmapTextNode
    {
        public LayeredBitmap2TextNode(Game game) : base(game)
        {
        }
    }
}
