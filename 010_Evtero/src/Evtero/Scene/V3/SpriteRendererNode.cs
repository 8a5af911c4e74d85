using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    /// <summary>A leaf node that shows a sprite through its renderer.</summary>
    public class SpriteRendererNode : AbstractNode
    {
        public SpriteRendererNode(Game game, SpriteRenderer spriteRenderer) : base(game)
        {
            SpriteRenderer = spriteRenderer;
        }

        public SpriteRenderer SpriteRenderer { get; private set; }
    }
}
