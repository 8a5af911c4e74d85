/*
 * Value key for stencil states: enable flag, compare function, reference value, read and write
 * masks, and three stencil operations.
 */
namespace Evtero.Graphics
{
    public struct StencilDescription : IGraphicsResourceDescription
    {
        public bool Enable;
        public CompareFunction Function;
        public int ReferenceValue;
        public uint Mask;
        public uint WriteMask;
        public StencilOperation Fail;
        public StencilOperation ZFail;
        public StencilOperation ZPass;
    }
}
