using System;

namespace Evtero.Graphics.Effects
{
    public class MultiTexture : Evtero.Graphics.RenderFilters.Joint
    {
        // value chosen: no file of the sources gives it (one bit per effect interface)
        public const int InterfaceMask = 1 << 8;

        public MultiTexture(RenderSupport renderSupport) : base(renderSupport, new Type[] { typeof(IMultiTexture) })
        {
        }
    }
}
