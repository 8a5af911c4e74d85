/*
 * Node type that adds no behavior of its own to AbstractNode.
 */
namespace Evtero.Scene.V3
{
    public class TexturedSkinnerNode : AbstractNode
    {
        public TexturedSkinnerNode(Game game) : base(game)
        {
        }
    }
}
