using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The super stack detector: after a spin, finds the largest block of one icon (wilds counting
    // for any icon) that lies wholly on the win lines, as the super stack feature shows it.
    public class SuperStackDetectorTests
    {
        private const int Wild = 10;

        // 5 reels of 3 rows; icon ordinal = row * 5 + reel.
        private static List<List<int>> Reels(params int[][] reels)
        {
            var result = new List<List<int>>();
            foreach (var reel in reels) result.Add(new List<int>(reel));
            return result;
        }

        private static SuperStackDetector Detector()
        {
            return new SuperStackDetector(new Size(2, 2), new Size(5, 3), new List<int> { Wild });
        }

        [Fact]
        public void A_wild_filled_block_on_the_best_win_line_takes_that_lines_icon()
        {
            var view = Reels(new[] { Wild, Wild, 3 }, new[] { Wild, Wild, 4 }, new[] { 7, 1, 2 }, new[] { 2, 4, 1 }, new[] { 4, 1, 2 });
            var lines = new List<Line>
            {
                new Line { LineIndex = 0, IconsIndexes = new List<int> { 0, 1, 2 }, WinAmount = 50 },
                new Line { LineIndex = 1, IconsIndexes = new List<int> { 5, 6 }, WinAmount = 10 },
            };

            var stack = Detector().GetSuperStack(view, lines);

            Assert.True(stack.IsValid);
            Assert.Equal(new Point(0, 0), stack.Position);
            Assert.Equal(new Size(2, 2), stack.Size);
            Assert.Equal(7, stack.IconId);
            Assert.Equal(4, stack.StackIcons.Count);
            Assert.Single(stack.AdditionalIcons); // the 7 on reel 3 extends the stack along the line
            Assert.Equal(2, stack.AdditionalIcons[0].ReelId);
        }

        [Fact]
        public void A_block_not_wholly_on_win_lines_is_no_stack()
        {
            var view = Reels(new[] { 7, 7, 3 }, new[] { 7, 7, 4 }, new[] { 1, 2, 4 }, new[] { 2, 4, 1 }, new[] { 4, 1, 2 });
            var lines = new List<Line> { new Line { IconsIndexes = new List<int> { 0, 1, 5 }, WinAmount = 5 } };

            Assert.False(Detector().GetSuperStack(view, lines).IsValid);
            Assert.False(Detector().GetSuperStack(view, new List<Line>()).IsValid);
        }
    }
}
