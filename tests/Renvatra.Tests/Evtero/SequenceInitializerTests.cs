/*
 * Checks that a SequenceAction filled by a collection initializer sums its children's durations
 * and runs them in order, each after the one before ends.
 */
using Evtero.Actions;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class SequenceInitializerTests
    {
        [Fact]
        public void Sequence_built_by_initializer_runs_its_actions_one_after_another()
        {
            int calls = 0;
            var sequence = new SequenceAction { new EmptyAction(100), new FuncAction(() => calls++) };
            Assert.Equal(100f, sequence.Duration);

            sequence.Begin();
            // 60 ms is inside the 100 ms wait, so the FuncAction has not run yet. The second 60
            // ms, 120 in all, passes the wait and runs it.
            sequence.Step(60);
            Assert.Equal(0, calls);
            Assert.False(sequence.IsDone);

            sequence.Step(60);
            Assert.Equal(1, calls);
            Assert.True(sequence.IsDone);
        }
    }
}
