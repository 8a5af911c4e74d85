/*
 * Blend factors: zero and one, then source and destination color and alpha, each followed by its
 * inverse, for values 0 to 9.
 */
namespace Evtero.Graphics
{
    public enum BlendFactor
    {
        Zero,
        One,
        SourceColor,
        InverseSourceColor,
        SourceAlpha,
        InverseSourceAlpha,
        DestinationColor,
        InverseDestinationColor,
        DestinationAlpha,
        InverseDestinationAlpha,
    }
}
