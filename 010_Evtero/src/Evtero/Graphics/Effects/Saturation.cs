namespace Evtero.Graphics.Effects
{
    /// <summary>
    /// The saturation filter under the effects' name (as VertexColor): draws the texture with its saturation scaled by
    /// SaturationScale (0 grey, 1 as it is); a ColorCorrectionNode sets the scale from its model's world saturation.
    /// </summary>
    public class Saturation : Evtero.Graphics.RenderFilters.Saturation
    {
        public Saturation(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
