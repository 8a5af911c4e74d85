/*
 * Reuses the render-filter saturation effect unchanged; its constructor only passes render support
 * to the base.
 */
namespace Evtero.Graphics.Effects
{
    public class Saturation : Evtero.Graphics.RenderFilters.Saturation
    {
        public Saturation(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
