/*
 * Stencil buffer actions: keep, zero, replace, increment, decrement or invert.
 */
namespace Evtero.Graphics
{
    public enum StencilOperation
    {
        Keep,
        Zero,
        Replace,
        Increment,
        Decrement,
        Invert,
    }
}
