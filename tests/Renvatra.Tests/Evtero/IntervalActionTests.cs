/*
 * Checks interval actions stepped by hand with millisecond deltas: interpolation over a duration,
 * a SeriesAction that runs its children one after another, and End finishing a series early.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class IntervalActionTests
    {
        [Fact]
        public void Interpolation_follows_frame_time_and_ends_on_the_end_value()
        {
            float value = -1;
            // 200 ms from 0 to 10 with linear interpolation: after 50 ms t = 0.25, which gives
            // 2.5, and the remaining 150 ms reach t = 1 and 10.
            var action = new InterpolateIntervalAction<float>()
                .WithParameters(200, 0f, 10f, (a, b, t) => a + (b - a) * t);
            action.ValueChange += v => value = v;

            action.Begin();
            action.Step(50);
            Assert.Equal(2.5f, value, 3);
            Assert.False(action.IsDone);

            action.Step(150);
            Assert.True(action.IsDone);
            Assert.Equal(10f, value, 3);
        }

        [Fact]
        public void Series_starts_the_next_action_when_one_ends_and_steps_it_from_the_next_frame()
        {
            int calls = 0;
            var series = new SeriesAction(new EmptyIntervalAction(100), new FuncIntervalAction(() => calls++));
            bool done = false;
            series.Done += () => done = true;

            series.Begin();
            series.Step(60);
            Assert.Equal(0, calls);
            Assert.False(done);

            // After 120 ms the 100 ms empty action has ended, but the function action only starts
            // here and is first stepped on the next call, so calls is still 0.
            series.Step(60);
            Assert.Equal(0, calls);
            Assert.False(done);

            series.Step(16);
            Assert.Equal(1, calls);
            Assert.True(done);
        }

        [Fact]
        public void Ending_a_series_early_still_runs_its_pending_functions_once()
        {
            int calls = 0;
            var series = new SeriesAction(new EmptyIntervalAction(1000), new FuncIntervalAction(() => calls++));

            series.Begin();
            series.Step(10);
            series.End();

            Assert.Equal(1, calls);
            Assert.True(series.IsDone);
        }
    }
}
