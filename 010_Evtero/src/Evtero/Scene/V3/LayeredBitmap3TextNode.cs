namespace Evtero.Scene.V3
{
    /// <summary>A line of bitmap text of the art drawn in 3 stacked glyph-map layers (the scene's art gives the layers).</summary>
    public class LayeredBitmap3TextNode : BitmapTextNode
    {
        public LayeredBitmap3TextNode(Game game) : base(game)
        {
        }
    }
}
