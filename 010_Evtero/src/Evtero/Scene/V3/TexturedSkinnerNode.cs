namespace Evtero.Scene.V3
{
    /// <summary>A leaf node drawing a textured mesh deformed by the art's bones; placed, shown and hidden like any node.</summary>
    public class TexturedSkinnerNode : AbstractNode
    {
        public TexturedSkinnerNode(Game game) : base(game)
        {
        }
    }
}
