/*
 * Declares a bitmap text node subtype that adds nothing beyond its base constructor.
 */
namespace Evtero.Scene.V3
{
    public class LayeredBitmap3TextNode : BitmapTextNode
    {
        public LayeredBitmap3TextNode(Game game) : base(game)
        {
        }
    }
}
