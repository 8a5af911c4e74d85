using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Xunit;
using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;

namespace Renvatra.Tests.Evtero
{
    public class EditableSequenceIntervalTests
    {
        [Fact]
        public void Actions_inserted_around_one_named_by_id_run_in_order_and_the_sequence_finishes_after_the_last()
        {
            var log = new List<string>();
            var wilds = new FuncAction(() => log.Add("wilds")) { Id = "startWildsAction" };
            var sequence = new EditableSequenceInterval(new List<AbstractIntervalAction> { new EmptyAction(100), wilds }, false);

            sequence.InsertActionBefore("startWildsAction", new FuncAction(() => log.Add("before")));
            sequence.InsertActionAfter("startWildsAction", new FuncAction(() => log.Add("after")));
            Assert.Same(wilds, sequence.GetActionById("startWildsAction"));

            sequence.Begin();
            sequence.Step(50);
            Assert.Empty(log);
            Assert.False(sequence.IsDone);
            sequence.Step(60);

            Assert.Equal(new[] { "before", "wilds", "after" }, log);
            Assert.True(sequence.IsDone);
        }
    }
}
