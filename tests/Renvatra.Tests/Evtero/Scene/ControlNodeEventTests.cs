/*
 * Checks that posting an event to a control's state machine returns a task that completes only
 * once the target state's enter action has run its full time. Time moves only when the test calls
 * Frame on its pulse, so the task's progress can be followed step by step.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Xunit;

namespace Renvatra.Tests.Evtero.Scene
{
    public class ControlNodeEventTests
    {
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Frame(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        [Fact]
        public void PostStateMachineEventAsyncCompletesWhenTheNamedStateHasRunItsEnterAction()
        {
            var pulse = new Pulse();
            var machine = new StateMachine(pulse);
            var idle = new BaseState { Id = "default" };
            var show = new BaseState { Id = "show", EnterAction = new EmptyAction(400) };
            machine.AddState(idle);
            machine.AddState(show);
            // The event named show moves the machine to the show state.
            machine.AddTransition(new ParamEventTransition(show, "show"));
            var control = new ControlNode(null) { StateMachine = machine };
            machine.Start();

            var shown = control.PostStateMachineEventAsync("show");
            // 300 ms is short of the 400 ms enter action, so the task is still pending. Another
            // 200 ms brings the total to 500, past the end.
            pulse.Frame(300);
            Assert.False(shown.IsCompleted);
            pulse.Frame(200);

            Assert.True(shown.IsCompletedSuccessfully);
            Assert.Same(show, machine.GetActiveStates()[0]);
            // An event that no transition handles yields a task that is already complete.
            Assert.True(control.PostStateMachineEventAsync("missing").IsCompleted);
        }
    }
}
