/*
 * Holds a scissor rectangle and a flag enabling it, with no further logic.
 */
namespace Evtero.Models
{
    public class RasterizerModel : AbstractModel
    {
        public bool ScissorEnable { get; set; }

        public Rectangle Scissor { get; set; }
    }
}
