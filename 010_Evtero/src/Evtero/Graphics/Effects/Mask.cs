namespace Evtero.Graphics.Effects
{
    /// <summary>
    /// The mask filter under the effects' name (as Saturation): draws the texture through a mask texture. InterfaceMask
    /// is its bit in the interface masks EffectFactory.CreateEffect takes.
    /// </summary>
    public class Mask : Evtero.Graphics.RenderFilters.Mask
    {
        // value chosen: no file of the first commit gives it (one bit per effect interface)
        public const int InterfaceMask = 1 << 6;

        public Mask(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
