/*
 * Drives EmptyActions whose Done is logged through a QuickSeriesAction and a GCFriendlyLazyAction,
 * using explicit Begin and Step calls measured in milliseconds.
 */
using System.Collections.Generic;
using Evtero.Actions;
using BRITEVEX.AnimationActions;
using Xunit;

namespace Renvatra.Tests.Machines.Animation
{
    public class SeriesActionsTests
    {
        private static AbstractIntervalAction Logged(List<string> log, string name, float duration)
        {
            var action = new EmptyAction(duration);
            action.Done += () => log.Add(name);
            return action;
        }

        [Fact]
        public void AQuickSeriesRunsInstantActionsInOneFrameAndHandsOnLeftoverTime()
        {
            var log = new List<string>();
            var series = new QuickSeriesAction
            {
                Logged(log, "state", 0),
                Logged(log, "event", 0),
                Logged(log, "move", 100),
                Logged(log, "sound", 30)
            };

            series.Begin();
            // Both zero-length actions end within this 10 ms step, while move is started and 10 ms
            // in.
            series.Step(10);
            Assert.Equal(new[] { "state", "event" }, log);

            // Move reaches 130 of 100, and the 30 ms left over exactly covers sound.
            series.Step(120);
            Assert.Equal(new[] { "state", "event", "move", "sound" }, log);
            Assert.True(series.IsDone);
        }

        [Fact]
        public void ALazyActionIsBuiltOnlyWhenItBeginsAndRunsToItsEnd()
        {
            var built = 0;
            // The factory is counted and is not called when the lazy action is constructed.
            var lazy = new GCFriendlyLazyAction(() =>
            {
                built++;
                return new EmptyAction(50);
            });
            Assert.Equal(0, built);

            lazy.Begin();
            lazy.Step(30);
            Assert.False(lazy.IsDone);
            // By now 60 ms of the built 50 ms action have run, and the factory ran once.
            lazy.Step(30);

            Assert.True(lazy.IsDone);
            Assert.Equal(1, built);
        }
    }
}
