/*
 * Declares a text-block node subtype that adds nothing beyond its base constructor.
 */
namespace Evtero.Scene.V3
{
    public class MultilineBitmapTextNode : TextBlockRendererNode
    {
        public MultilineBitmapTextNode(Game game) : base(game)
        {
        }
    }
}
