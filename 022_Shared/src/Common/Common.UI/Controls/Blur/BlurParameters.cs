/*
 * Holds the blur radius and multiplier that BlurReferenceNode copies onto both axes of its blur
 * renderer.
 */
namespace SYDENOR.Common.UI.Controls.Blur
{
    public class BlurParameters
    {
        public readonly int BlurRadius;
        public readonly float BlurMultiplier;

        public BlurParameters(int blurRadius, float blurMultiplier)
        {
            BlurRadius = blurRadius;
            BlurMultiplier = blurMultiplier;
        }
    }
}
