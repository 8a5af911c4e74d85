/*
 * Pairs a Color with an alpha multiplier as the color input of a blur.
 */
namespace Evtero.Graphics
{
    public struct BlurColorParameters
    {
        public Color Color;
        public float AlphaMultiplier;
    }
}
