/*
 * Node type that adds no behavior of its own to AbstractNode.
 */
namespace Evtero.Scene.V3
{
    public class TexturedMeshNode : AbstractNode
    {
        public TexturedMeshNode(Game game) : base(game)
        {
        }
    }
}
