/*
 * Checks that, within one machine, a transition from an Evtero.States state can target an
 * Evtero.Fsm state.
 */
using Evtero;
using Evtero.Events;
using Evtero.States;
using Xunit;

namespace Renvatra.Tests.Evtero.States
{
    public class StateFamiliesTests
    {
        [Fact]
        public void AnFsmStateIsEnteredAsTheTargetOfAStatesTransition()
        {
            // The machine gets a null pulse, because the change here comes from SendEvent and not
            // from time.
            var machine = new StateMachine(null);
            var idle = new State { Id = "idle" };
            var show = new global::Evtero.Fsm.BaseState { Id = "show" };
            machine.AddState(idle);
            machine.AddState(show);
            machine.InitialState = idle;
            idle.AddTransition(new ParamEventTransition<FastString>("show", show));
            var entered = false;
            show.Entered += () => entered = true;

            machine.Start();
            // The event's name matches the transition's parameter, so idle exits and show enters.
            machine.SendEvent(new ParamEvent<FastString>("show"));

            Assert.True(entered);
            Assert.Equal(StateStatus.Entered, show.Status);
            Assert.Equal(StateStatus.Exited, idle.Status);
            Assert.Same(show, machine.ActiveStates[0]);
        }
    }
}
