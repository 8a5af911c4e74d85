using BRITEVEX.Arena.Arena.LottoBonus.View;
using Xunit;

namespace Renvatra.Tests.Arena
{
    // The premium lotto screen places the balls of the server's ascending multipliers by their color pairs.
    public class LottoBonusPremiumIndexesTests
    {
        [Fact]
        public void Multiplier_indexes_map_to_their_color_positions_and_indexes_past_the_table_stay()
        {
            var converter = new LottoBonusPremiumIndexesConverter();
            Assert.Equal(2, converter.Convert(0));
            Assert.Equal(9, converter.Convert(9));
            Assert.Equal(11, converter.Convert(11));
            Assert.Equal(12, converter.Convert(12));
            Assert.Equal(-1, converter.Convert(-1));
        }
    }
}
