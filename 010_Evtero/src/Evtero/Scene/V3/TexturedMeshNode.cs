namespace Evtero.Scene.V3
{
    /// <summary>A leaf node drawing a textured mesh of the art; placed, shown and hidden like any node.</summary>
    public class TexturedMeshNode : AbstractNode
    {
        public TexturedMeshNode(Game game) : base(game)
        {
        }
    }
}
