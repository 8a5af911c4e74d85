using BRITEVEX.AnimationActions;
using Evtero.Actions.Interval;
using Xunit;
using SeriesAction = Evtero.Actions.SeriesAction;

namespace Renvatra.Tests.Machines.ReelsFacing
{
    // DelayAction as the machines' action builders use it (FreeFallStartReelActionBuilder: a delay before each
    // entity starts): the next action of a series runs only once the delay has passed.
    public class DelayActionTests
    {
        [Fact]
        public void A_delay_in_a_series_holds_the_next_action_until_its_duration_has_passed()
        {
            int started = 0;
            var series = new SeriesAction(new DelayAction(100), new FuncIntervalAction(() => started++));

            series.Begin();
            series.Step(60);
            Assert.Equal(0, started);

            series.Step(60);
            series.Step(1);
            Assert.Equal(1, started);
            Assert.True(series.IsDone);
        }
    }
}
