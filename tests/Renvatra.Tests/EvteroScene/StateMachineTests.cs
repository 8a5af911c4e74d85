/*
 * Checks two ways a state machine on a manually ticked frame pulse reacts. A transition bound by
 * name to a sender's .NET event moves the machine to the target state. An event transition with no
 * target state fires its Triggered callback while the active state stays the same.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.States;
using Xunit;

namespace Renvatra.Tests.EvteroScene
{
    public class StateMachineTests
    {
        private sealed class Clicker
        {
            public event Action Clicked;
            public void Click() { Clicked?.Invoke(); }
        }

        [Fact]
        public void A_named_action_of_a_sender_moves_the_machine_along_its_action_transition()
        {
            var machine = new StateMachine(new ManualFramePulse());
            var idle = new State(machine);
            var pressed = new State(machine);
            machine.InitialState = idle;
            var clicker = new Clicker();
            // Binds the transition to the Clicked event by name; raising that event while idle is
            // active moves the machine to pressed.
            idle.AddTransition(clicker, "Clicked", pressed);
            machine.Start();
            Assert.Contains(idle, machine.ActiveStates);

            clicker.Click();

            Assert.Contains(pressed, machine.ActiveStates);
            Assert.DoesNotContain(idle, machine.ActiveStates);
        }

        [Fact]
        public void An_event_of_a_transition_without_target_state_triggers_it_and_keeps_the_state()
        {
            var machine = new StateMachine(new ManualFramePulse());
            var idle = new State(machine);
            machine.InitialState = idle;
            // A null target state means a matching "ping" event only triggers the transition, and
            // the machine stays in idle.
            var transition = new ParamEventTransition<FastString>("ping", null);
            idle.AddTransition(transition);
            var triggered = 0;
            transition.Triggered += e => triggered++;
            machine.Start();

            machine.SendEvent(new ParamEvent<FastString>("ping"));

            Assert.Equal(1, triggered);
            Assert.Contains(idle, machine.ActiveStates);
        }
    }
}
