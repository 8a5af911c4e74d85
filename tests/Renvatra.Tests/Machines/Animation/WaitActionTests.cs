/*
 * A QuickSeriesAction stays on a WaitAction however much time passes, until Skip is set; the next
 * step then runs the zero-length action after it.
 */
using System.Collections.Generic;
using Evtero.Actions;
using BRITEVEX.AnimationActions;
using ReelsEngine.BaseGame;
using Xunit;

namespace Renvatra.Tests.Machines.Animation
{
    public class WaitActionTests
    {
        [Fact]
        public void ASeriesHoldsOnAWaitActionUntilItIsSkipped()
        {
            var log = new List<string>();
            var wait = new WaitAction();
            var after = new EmptyAction(0);
            after.Done += () => log.Add("after");
            var series = new QuickSeriesAction { wait, after };

            series.Begin();
            // Even 1000 ms does not get past the wait.
            series.Step(1000);
            Assert.Empty(log);
            Assert.False(series.IsDone);

            wait.Skip = true;
            // Any step once Skip is set, even 0.1 ms, ends both.
            series.Step(0.1f);
            Assert.Equal(new[] { "after" }, log);
            Assert.True(series.IsDone);
        }
    }
}
