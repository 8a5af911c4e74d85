/*
 * Drives StartBonusModel's bonus recovery with three answers of the restore popup and checks what
 * each leaves behind: how often the machine was resumed, whether the BonusPreloaderContext is set
 * up as a restore, whether the bonus feature is still queued, and which ids reached the server's
 * IgnoreBonus. Recovery builds one model per answer and enters recovery in its constructor, so
 * each case is already past the offer when its asserts run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.Model;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class StartBonusModelTests
    {
        // The machine's game server: only IgnoreBonus is reached here; it keeps the games it was asked for.
        public class MachineServer : DispatchProxy
        {
            public readonly List<int> Ignored = new List<int>();

            /// <summary>
            /// DispatchProxy sends every IGameApi call here; any method but IgnoreBonus throws
            /// NotSupportedException, so the test fails if the model calls anything else.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == nameof(IGameApi.IgnoreBonus))
                {
                    // The first argument is the id handed to the model; the close case expects 42
                    // here.
                    Ignored.Add((int)args[0]);
                    // Task.FromResult is already completed, so an await on it goes on at once.
                    return Task.FromResult(new NreBonusGameResponse());
                }
                throw new NotSupportedException(targetMethod.Name);
            }
        }

        private class Recovery
        {
            public int Resumed;
            public readonly BonusFeatureManagers Bonus = new BonusFeatureManagers();
            public readonly BonusPreloaderContext Context = new BonusPreloaderContext(null, null);
            /// <summary>
            /// DispatchProxy.Create returns an object of a type derived from MachineServer, which
            /// is what lets Ignored cast it back.
            /// </summary>
            public readonly IGameApi Api = DispatchProxy.Create<IGameApi, MachineServer>();
            public StartBonusModel Model;

            /// <summary>
            /// The cast goes through object because IGameApi and MachineServer are unrelated types
            /// to the compiler.
            /// </summary>
            public List<int> Ignored => ((MachineServer)(object)Api).Ignored;

            // BonusComponent's restore: the spin left a bonus (feature 5) and the offer's popup answers.
            public Recovery(OperationResult<BonusRestorePopupResult> answer)
            {
                // Feature 5 is the bonus the play case expects in the context's BonusId.
                Bonus.AddFeature(5, "ICON");
                // Resumed counts calls of the resume callback, the popup callback returns the
                // answer already completed, and 42 is the id the close case expects sent to
                // IgnoreBonus.
                Model = new StartBonusModel(null, Bonus, true, e => { }, () => Resumed++, () => Task.FromResult(answer), 42, Api,
                    new BRITEVEX.Shared.Common.ExecutionStrategies(null, null), new MachinesExecutionStrategies(null, null), Context);
                // The asserts right after construction show the whole offer has run by the time
                // this returns.
                Model.HandleBonusRecoveryEntered(null, null);
            }
        }

        // Play restores the bonus (it starts as a restore), close/back ignores it on the server and skips it, and a popup
        // closed from outside leaves the machine where it is.
        [Fact]
        public void The_restore_offer_answer_restores_ignores_or_leaves_the_bonus()
        {
            var play = new Recovery(new OperationResult<BonusRestorePopupResult>(BonusRestorePopupResult.StartBonus));
            Assert.Equal(1, play.Resumed);
            // Only after StartBonus does the context carry the restore flag and the bonus id.
            play.Model.StartBonus();
            Assert.True(play.Context.IsRestore);
            Assert.Equal(5, play.Context.BonusId);
            Assert.Empty(play.Ignored);

            var close = new Recovery(new OperationResult<BonusRestorePopupResult>(BonusRestorePopupResult.IgnoreBonus));
            Assert.Equal(1, close.Resumed);
            Assert.False(close.Bonus.HasNextFeature);
            Assert.Equal(new[] { 42 }, close.Ignored);

            // A default OperationResult stands for the popup closed from outside: no resume,
            // feature still queued, server untouched.
            var outside = new Recovery(new OperationResult<BonusRestorePopupResult>());
            Assert.Equal(0, outside.Resumed);
            Assert.True(outside.Bonus.HasNextFeature);
            Assert.Empty(outside.Ignored);
        }
    }
}
