namespace Evtero.Graphics.Effects
{
    public class Mask : Evtero.Graphics.RenderFilters.Mask
    {
        // value chosen: no file of the sources gives it (one bit per effect interface)
        public const int InterfaceMask = 1 << 6;

        public Mask(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
