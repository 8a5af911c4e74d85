using System;
using BRITEVEX.Machines.Slots.Components.Actions;
using Xunit;

namespace Renvatra.Tests.EvteroScene
{
    public class IntervalFormsTests
    {
        public class Sender
        {
            public event Action Fired;
            public void Fire() { Fired(); }
        }

        [Fact]
        public void WaitForAction_RunsUntilItsEventFires()
        {
            var sender = new Sender();
            var action = new WaitForAction(sender, "Fired");
            action.Begin();
            action.Step(5f);
            Assert.False(action.IsDone);
            sender.Fire();
            action.Step(0.1f);
            Assert.True(action.IsDone);
        }
    }
}
