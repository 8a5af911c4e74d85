/*
 * Builds a StateMachine on a hand-driven pulse, with states "default" and "show" (show has a 100
 * ms enter action) and a transition to show on the "show" event. WaitStateAction and
 * ChangeStateAction each reach the machine through a getter, and the tests check when each action
 * ends and which state is left active.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Fsm;
using BRITEVEX.AnimationActions.StateMachine;
using Xunit;

namespace Renvatra.Tests.Machines.Animation
{
    public class StateMachineActionsTests
    {
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Frame(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        /// <summary>
        /// The first state added is "default", which is where a started machine is expected to be.
        /// </summary>
        private static StateMachine Machine(Pulse pulse)
        {
            var machine = new StateMachine(pulse);
            var idle = new BaseState { Id = "default" };
            var show = new BaseState { Id = "show", EnterAction = new EmptyAction(100) };
            machine.AddState(idle);
            machine.AddState(show);
            machine.AddTransition(new ParamEventTransition(show, "show"));
            return machine;
        }

        [Fact]
        public void WaitStateActionRunsUntilTheStateHasPlayedItsEnterAnimation()
        {
            var pulse = new Pulse();
            var machine = Machine(pulse);
            machine.Start();
            var done = false;
            // The action is stepped apart from the machine's pulse, so every frame advances both.
            var action = new WaitStateAction("show", new StateMachineSource(() => machine));
            action.Done += () => done = true;

            action.Begin();
            pulse.Frame(60);
            action.Step(60);
            // At 60 of show's 100 ms enter action, the wait has not ended.
            Assert.False(done);

            pulse.Frame(60);
            action.Step(60);
            // At 120 ms the enter action is over, the wait ends, and show is active.
            Assert.True(done);
            Assert.Equal("show", machine.GetActiveStates()[0].Id.ToString());
        }

        [Fact]
        public void WaitStateActionForAStateTheMachineLacksEndsOnItsFirstFrame()
        {
            var machine = Machine(new Pulse());
            machine.Start();
            var action = new WaitStateAction("missing", new StateMachineSource(() => machine));

            action.Begin();
            // For a state the machine lacks, one step ends the wait and the machine stays in
            // default.
            action.Step(16);

            Assert.True(action.IsDone);
            Assert.Equal("default", machine.GetActiveStates()[0].Id.ToString());
        }

        [Fact]
        public void ChangeStateActionResumesAStoppedMachineWhenAsked()
        {
            // No pulse is given and the machine is never started.
            var machine = Machine(null);
            var plain = new ChangeStateAction("show", () => machine);
            var resuming = new ChangeStateAction("show", () => machine, true);

            plain.Begin();
            // A plain change leaves the stopped machine stopped.
            Assert.False(machine.IsRunning);

            resuming.Begin();
            // With the resume flag, one step ends the action with show active.
            resuming.Step(16);
            Assert.True(resuming.IsDone);
            Assert.Equal("show", machine.GetActiveStates()[0].Id.ToString());
        }
    }
}
