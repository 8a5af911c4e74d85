using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // ProgressPanelComponent's search for the progress icons a spin landed: each icon gives one point, found at
    // the top cell of the icon when it is taller than one row.
    public class ProgressPanelTests
    {
        private sealed class Panel : ProgressPanelComponent
        {
            private Panel() : base(null, null, null, null) { }

            public static List<Tuple<int, int>> Find(List<List<int>> reels) { return FindWinItems(reels); }
        }

        [Fact]
        public void EachTallProgressIconCountsOnceAtItsTopCell()
        {
            new ProgressPanelConstants(20, 2);
            var reels = new List<List<int>>
            {
                new List<int> { 20, 20, 3 },
                new List<int> { 1, 2, 3 },
                new List<int> { 4, 20, 20 },
            };

            var items = Panel.Find(reels);

            Assert.Equal(new[] { Tuple.Create(0, 0), Tuple.Create(2, 1) }, items);
        }
    }
}
