/*
 * Supplies the preset range table that the base range-format container uses to turn fast-cash
 * promotion amounts into display text.
 */
using SM.TextValueFormatter;
using SM.TextValueFormatter.Implementation.Container;
using SM.TextValueFormatter.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    public class FastCashPromotionValueFormatter : RangeFormatContainer
    {
        protected override RangeFormatterInfo[] RangeFormatterInfos => RangeFormatterInfoPresets.FastCashPromotionRangeFormatterInfos;
    }
}
