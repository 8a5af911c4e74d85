using Evtero.Graphics;

namespace Evtero.Scene.V3
{
    /// <summary>The states a RenderStatesNode draws its children with: blending and an effect (null for the defaults).</summary>
    public class RenderStates
    {
        public BlendState BlendState { get; set; }

        public Effect Effect { get; set; }
    }
}
