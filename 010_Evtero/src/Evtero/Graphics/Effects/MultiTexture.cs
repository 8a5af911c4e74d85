using System;

namespace Evtero.Graphics.Effects
{
    /// <summary>
    /// Draws the texture with up to three more textures (IMultiTexture), each applied by its TextureFunction. InterfaceMask
    /// is its bit in the interface masks EffectFactory.CreateEffect takes.
    /// </summary>
    public class MultiTexture : Evtero.Graphics.RenderFilters.Joint
    {
        // value chosen: no file of the first commit gives it (one bit per effect interface)
        public const int InterfaceMask = 1 << 8;

        public MultiTexture(RenderSupport renderSupport) : base(renderSupport, new Type[] { typeof(IMultiTexture) })
        {
        }
    }
}
