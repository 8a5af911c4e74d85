namespace Evtero.Scene.V3
{
    /// <summary>A leaf node showing a sprite of the art; it is placed, shown and hidden like any node.</summary>
    public class SpriteNode : AbstractNode
    {
        public SpriteNode(Game game) : base(game)
        {
        }
    }
}
