/*
 * Checks that an action wrapping a command runs that command exactly once over a begin, step and
 * end cycle. The action reports done only after the command has run, and not straight after Begin.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using Xunit;

namespace Renvatra.Tests.EvteroScene
{
    public class IntervalFormsTests
    {
        /// <summary>
        /// Counts executions so the test can see that the action ran the command exactly once.
        /// </summary>
        private sealed class CountCommand : ICommand
        {
            public int Runs;
            public void Execute() { Runs++; }
        }

        [Fact]
        public void RunCommandAction_FinishesOnceItsCommandRan()
        {
            var command = new CountCommand();
            var action = new RunCommandAction(command);
            action.Begin();
            Assert.False(action.IsDone);
            action.Step(0.1f);
            action.End();
            Assert.True(action.IsDone);
            Assert.Equal(1, command.Runs);
        }
    }
}
