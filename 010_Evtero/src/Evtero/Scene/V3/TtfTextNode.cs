/*
 * TextRendererNode subtype adding no behavior, so it uses a TextLineRenderer.
 */
namespace Evtero.Scene.V3
{
    public class TtfTextNode : TextRendererNode
    {
        public TtfTextNode(Game game) : base(game)
        {
        }
    }
}
