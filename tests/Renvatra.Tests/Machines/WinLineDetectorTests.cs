using System.Collections.Generic;
using BRITEVEX.Machines.GameMode;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The game mode's win line detector: counts a line's run from the left reel, wilds standing in.
    public class WinLineDetectorTests
    {
        [Fact]
        public void The_run_takes_the_first_real_icon_counts_wilds_and_stops_at_another_icon()
        {
            const int wild = 9;
            var view = new List<List<int>>
            {
                new List<int> { wild, 1, 2 },
                new List<int> { 4, 5, 6 },
                new List<int> { 1, 2, wild },
                new List<int> { 3, 4, 5 },
                new List<int> { 5, 5, 5 },
            };

            var line = new LeftToRightWinLineDetector().GetWinLine(new[] { 0, 1, 2, 1, 0 }, view, new[] { wild });

            Assert.Equal(5, line.IconId);
            Assert.Equal(3, line.Count); // wild, 5, wild; the 4 on reel 4 ends it, the 5 after it doesn't count
        }
    }
}
