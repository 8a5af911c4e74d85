/*
 * Sprite node type that adds nothing to SpriteReferenceNode's behavior.
 */
namespace Evtero.Scene.V3
{
    public class SpriteNode : SpriteReferenceNode
    {
        public SpriteNode(Game game) : base(game)
        {
        }
    }
}
