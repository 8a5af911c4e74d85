/*
 * Format patterns for multiplier resource names, one each for transparent, static and animated;
 * string.Format(StaticPattern, 3) yields "mult_x3_static".
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild.StickyWildMultiplier
{
    public static class StickyWildMultipliersConstants
    {
        public const string TransparentPattern = "mult_x{0}_transparent";
		public const string StaticPattern = "mult_x{0}_static";
        public const string AnimPattern = "mult_x{0}_anim";
    }
}
