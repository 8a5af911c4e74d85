using System.Globalization;
using System.Linq;

namespace SYDENOR.Common.Screen
{
    /// <summary>
    /// A screen aspect (width / height) the game's layouts are made for. ScreenController picks, for a screen, the
    /// supported ratios no wider than it, closest first; a screen narrower than 4:3 gets its own LessThan4X3 ratio.
    /// ScreenSettings takes the supported ratio of a type (by name) and clamps a screen outside the supported
    /// range to its ends.
    /// </summary>
    public class AspectRatio
    {
        public static readonly AspectRatio Aspect4X3 = new AspectRatio(AspectType.Ratio4X3, 4f / 3f, "4x3");
        public static readonly AspectRatio Aspect3X2 = new AspectRatio(AspectType.Ratio3X2, 3f / 2f, "3x2");
        public static readonly AspectRatio Aspect5X3 = new AspectRatio(AspectType.Ratio5X3, 5f / 3f, "5x3");
        public static readonly AspectRatio Aspect16X9 = new AspectRatio(AspectType.Ratio16X9OrBigger, 16f / 9f, "16x9");

        public static readonly AspectRatio[] All = { Aspect4X3, Aspect3X2, Aspect5X3, Aspect16X9 };

        public static readonly float MinAspectRatio = All.Min(item => item.Ratio);
        public static readonly float MaxAspectRatio = All.Max(item => item.Ratio);

        public AspectRatio(AspectType type, float ratio) : this(type, ratio, type.ToString())
        {
        }

        public AspectRatio(AspectType type, float ratio, string name)
        {
            Type = type;
            Ratio = ratio;
            Name = name;
        }

        public AspectType Type { get; }

        public float Ratio { get; }

        public string Name { get; }

        public bool LessThanMinAspectRatio
        {
            get { return Ratio < MinAspectRatio; }
        }

        public bool MoreThanMaxAspectRatio
        {
            get { return Ratio > MaxAspectRatio; }
        }

        /// <summary>
        /// The supported ratio of the type; a type no supported ratio has (LessThan4X3, a screen narrower than all of
        /// them) answers the narrowest supported ratio's value under its own type.
        /// </summary>
        public static AspectRatio GetAspectByType(AspectType type)
        {
            return All.FirstOrDefault(a => a.Type == type) ?? new AspectRatio(type, MinAspectRatio);
        }

        public override string ToString()
        {
            return Type + " (" + Ratio.ToString("0.###", CultureInfo.InvariantCulture) + ")";
        }
    }
}
