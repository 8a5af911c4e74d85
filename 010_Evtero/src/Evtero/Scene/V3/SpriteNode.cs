namespace Evtero.Scene.V3
{
    /// <summary>A leaf node showing a sprite of the art through its renderer (holding a reference on its frame sheet); it is placed, shown and hidden like any node.</summary>
    public class SpriteNode : SpriteReferenceNode
    {
        public SpriteNode(Game game) : base(game)
        {
        }
    }
}
