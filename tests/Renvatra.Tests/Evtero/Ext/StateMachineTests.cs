/*
 * Checks StateMachine with BaseState and ParamEventTransition: events whose string parameter
 * matches a transition move the machine, and the state callbacks fire in a fixed order. An
 * EnterAction is advanced by the frame pulse the machine was given, and Pulse lets the test raise
 * frames by hand with chosen milliseconds.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Fsm;
using Xunit;

namespace Renvatra.Tests.Evtero.Ext
{
    public class StateMachineTests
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
        public void EventsMoveBetweenStatesAndEnterActionsRunOnFrames()
        {
            var pulse = new Pulse();
            var log = new List<string>();
            var machine = new StateMachine(pulse);
            var idle = new BaseState { Id = "default" };
            var show = new BaseState { Id = "show", EnterAction = new EmptyAction(100) };
            machine.AddState(idle);
            machine.AddState(show);
            machine.AddTransition(new ParamEventTransition(show, "show"));
            idle.Entered += () => log.Add("default entered");
            idle.Exited += () => log.Add("default exited");
            show.Entering += () => log.Add("show entering");
            show.Entered += () => log.Add("show entered");

            machine.Start();
            // "other" matches no transition, so it adds nothing to the log.
            machine.SendEvent(new ParamEvent<string>("other"));
            machine.SendEvent(new ParamEvent<string>("show"));
            // After one 60 ms frame only 60 of the enter action's 100 ms have passed, so show is
            // entering but not yet entered.
            pulse.Frame(60);
            Assert.Equal(new[] { "default entered", "default exited", "show entering" }, log);

            // The second frame brings the total to 120 ms, past 100, so the enter action completes
            // and Entered fires.
            pulse.Frame(60);
            Assert.Equal("show entered", log[log.Count - 1]);
            Assert.Same(show, machine.GetActiveStates()[0]);
            Assert.Same(show, machine.FindStateById<BaseState>("show"));
        }

        [Fact]
        public void AnEventDuringAnEnterActionFinishesItFirst()
        {
            var pulse = new Pulse();
            var machine = new StateMachine(pulse);
            var idle = new BaseState { Id = "default" };
            var show = new BaseState { Id = "show", EnterAction = new EmptyAction(1000) };
            machine.AddState(idle);
            machine.AddState(show);
            machine.AddTransition(new ParamEventTransition(show, "show"));
            show.AddTransition(new ParamEventTransition(idle, "hide"));
            var shown = false;
            show.Entered += () => shown = true;

            machine.Start();
            // No frames are sent, so the 1000 ms enter action is still running when hide arrives;
            // the asserts show that it is finished at once, Entered fires, and hide then moves the
            // machine back to default.
            machine.SendEvent(new ParamEvent<string>("show"));
            machine.SendEvent(new ParamEvent<string>("hide"));

            Assert.True(shown);
            Assert.Same(idle, machine.GetActiveStates()[0]);
            Assert.False(show.IsActive);
        }
    }
}
