namespace Evtero.Scene.V3
{
    /// <summary>A container whose children are drawn with a color correction.</summary>
    public class ColorCorrectionNode : ContainerNode
    {
        public ColorCorrectionNode(Game game) : base(game)
        {
        }
    }
}
