/*
 * Blend equation: Add, or SubtractSrc.
 */
namespace Evtero.Graphics
{
    public enum BlendFunction
    {
        Add,
        SubtractSrc,
    }
}
