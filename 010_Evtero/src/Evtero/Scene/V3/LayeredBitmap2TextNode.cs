/*
 * Declares a bitmap text node subtype that adds nothing beyond its base constructor.
 */
namespace Evtero.Scene.V3
{
    public class LayeredBitmap2TextNode : BitmapTextNode
    {
        public LayeredBitmap2TextNode(Game game) : base(game)
        {
        }
    }
}
