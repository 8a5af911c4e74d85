/*
 * Mutable holder pairing a blend state with an effect, owned by render-state nodes.
 */
using Evtero.Graphics;

namespace Evtero.Scene.V3
{
    public class RenderStates
    {
        public BlendState BlendState { get; set; }

        public Effect Effect { get; set; }
    }
}
