using System.Globalization;

namespace SYDENOR.Common.Screen
{
    /// <summary>
    /// A screen aspect (width / height) the game's layouts are made for. ScreenController picks, for a screen, the
    /// supported ratios no wider than it, closest first; a screen narrower than 4:3 gets its own LessThan4X3 ratio.
    /// </summary>
    public class AspectRatio
    {
        public static readonly AspectRatio Aspect4X3 = new AspectRatio(AspectType.Ratio4X3, 4f / 3f);
        public static readonly AspectRatio Aspect3X2 = new AspectRatio(AspectType.Ratio3X2, 3f / 2f);
        public static readonly AspectRatio Aspect5X3 = new AspectRatio(AspectType.Ratio5X3, 5f / 3f);
        public static readonly AspectRatio Aspect16X9 = new AspectRatio(AspectType.Ratio16X9OrBigger, 16f / 9f);

        public static readonly AspectRatio[] All = { Aspect4X3, Aspect3X2, Aspect5X3, Aspect16X9 };

        public AspectRatio(AspectType type, float ratio)
        {
            Type = type;
            Ratio = ratio;
        }

        public AspectType Type { get; }

        public float Ratio { get; }

        public override string ToString()
        {
            return Type + " (" + Ratio.ToString("0.###", CultureInfo.InvariantCulture) + ")";
        }
    }
}
