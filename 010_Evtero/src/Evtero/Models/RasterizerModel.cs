namespace Evtero.Models
{
    /// <summary>How a node's children are rasterized: clipped to Scissor (in the node's space) while ScissorEnable is on.</summary>
    public class RasterizerModel : AbstractModel
    {
        public bool ScissorEnable { get; set; }

        public Rectangle Scissor { get; set; }
    }
}
