/*
 * Checks the fast-cash value formatter, which prints whole numbers with separators below a million
 * and a short form with a suffix above.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.FastCash;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class ValueFormatterTests
    {
        [Fact]
        public void FastCashPanel_ShowsFullNumberBelowAMillionThenShortForm()
        {
            var formatter = new FastCashPromotionValueFormatter();

            Assert.Equal("999,999", formatter.Format(999999));
            Assert.Equal("2.5M", formatter.Format(2500000));
            // 1,999,999,999 is expected as 1.99B, not 2B, so the short form cuts off extra digits
            // instead of rounding.
            Assert.Equal("1.99B", formatter.Format(1999999999));
        }
    }
}
