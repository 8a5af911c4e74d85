/*
 * Value-type description of a blend state, handed to BlendStatesManager.GetResource to obtain a
 * matching BlendState.
 */
namespace Evtero.Graphics
{
    public struct BlendDescription : IGraphicsResourceDescription
    {
        public bool Enable;
        public BlendFunction BlendFunction;
        public BlendFactor SourceBlendFactor;
        public BlendFactor DestinationBlendFactor;
        public ColorWriteMask WriteColorMask;
    }
}
