/*
 * A TextRendererNode subtype that adds nothing beyond its constructor.
 */
namespace Evtero.Scene.V3
{
    public class BitmapTextNode : TextRendererNode
    {
        public BitmapTextNode(Game game) : base(game)
        {
        }
    }
}
