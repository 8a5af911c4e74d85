/*
 * Lists screen aspect ratios, numbered from 0 in declared order, so Ratio4X3 is 0.
 */
namespace SYDENOR.Common.Screen
{
    public enum AspectType
    {
        Ratio4X3,
        Ratio3X2,
        Ratio5X3,
        Ratio16X9,
        Ratio18X9,
        Ratio19_5X9
    }
}
