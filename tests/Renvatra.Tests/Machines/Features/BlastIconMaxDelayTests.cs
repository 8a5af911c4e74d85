using System.Collections.Generic;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature.Diagnostic;
using BRITEVEX.SlotEventDispatcher;
using Core.Controllers.Infra.Events;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // The Blast icon feature's freeze guard (MaxDelayWrapperAction): an animation that runs past the max delay
    // is cut off there, and the machine hears "BlastIconFreeze" so it can go on.
    public class BlastIconMaxDelayTests
    {
        private class RecordingDispatcher : ISlotEventDispatcher
        {
            public readonly List<IEvent> Sent = new List<IEvent>();
            public void Dispatch(IEvent e) => Sent.Add(e);
            public void Bubble(IEvent e) => Sent.Add(e);
        }

        [Fact]
        public void An_animation_stuck_past_the_max_delay_ends_the_wrapper_and_reports_a_freeze()
        {
            var dispatcher = new RecordingDispatcher();
            var stuck = new DelayAction(100000);
            var wrapper = new MaxDelayWrapperAction(stuck, 100, dispatcher, "blast");

            wrapper.Begin();
            wrapper.Step(60);
            Assert.False(wrapper.IsDone);
            Assert.Empty(dispatcher.Sent);

            wrapper.Step(60);
            Assert.True(wrapper.IsDone);
            Assert.False(stuck.IsDone);
            var freeze = Assert.IsType<SimpleEventWithId>(Assert.Single(dispatcher.Sent));
            Assert.Equal("BlastIconFreeze", freeze.Id);
        }
    }
}
