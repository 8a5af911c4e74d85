/*
 * Game puts one scenario under key 3, made either by the data-driven factory, which gets the
 * replay check, extra params and the game's cancellation, or by the older factory, which gets the
 * result source. Scenario runs the test's Play delegate from both OnStart and OnRestore, so a test
 * steers the scenario through Play and then watches the game's Result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Common;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // A mini game that switches between scenarios (as TallyBoxBonusGameScenario does): a data-driven scenario, added
    // with the game's cancellation, gets the share through SetSharing and the game hands it on as its result when the
    // scenario ends, unless the replay popup set the result first; an older scenario sets the result itself.
    public class MiniGameScenarioSwitcherTests
    {
        private sealed class Scenario : MiniGameScenarioBase
        {
            private readonly Func<Task> _play;

            public Scenario(Func<Task<bool>> isReplayAvailable, AdditionalBonusGameParams additionalParams,
                CancellationTokenSource cancellationTokenSource, Func<Task> play)
                : base(null, null, isReplayAvailable, additionalParams, cancellationTokenSource)
            {
                _play = play;
            }

            /// <summary>
            /// The older form only receives the result source; Play never completes it, so Result
            /// stays open.
            /// </summary>
            public Scenario(Func<TaskCompletionSource<Result>> resultSource, Func<Task> play)
                : base(null, null, resultSource, null, null)
            {
                _play = play;
            }

            /// <summary>
            /// Exposes the protected token source so the test can check it is the game's own.
            /// </summary>
            public CancellationTokenSource Cancellation => CancellationTokenSource;
            public override Task OnStart() => _play();
            public override Task OnRestore() => _play();
            /// <summary>
            /// Both preloads finish at once, so starting or restoring goes straight to Play.
            /// </summary>
            public override Task OnStartPreload() => Task.CompletedTask;
            public override Task OnRestorePreload() => Task.CompletedTask;
        }

        private sealed class Game : MiniGameScenarioSwitcher
        {
            private readonly bool _dataDriven;
            public Func<Game, Task> Play;
            public Scenario Scenario;

            public Game(bool dataDriven)
            {
                _dataDriven = dataDriven;
                // Made here so ReplayPopupClosed can complete it while the scenario is still
                // running.
                ResultSource = new TaskCompletionSource<Result>();
            }

            /// <summary>
            /// Key 3 picks the scenario that InitScenarios adds under 3.
            /// </summary>
            protected override int ScenarioKey => 3;

            protected override void InitScenarios()
            {
                if (_dataDriven)
                {
                    // The factory keeps the scenario it makes in Scenario so the test can reach
                    // it.
                    AddScenario(3, (engine, processor, isReplayAvailable, additionalParams, cancellation) =>
                        Scenario = new Scenario(isReplayAvailable, additionalParams, cancellation, () => Play(this)));
                }
                else
                {
                    AddScenario(3, (engine, processor, resultSource, isReplayAvailable, additionalParams) =>
                        Scenario = new Scenario(resultSource, () => Play(this)));
                }
            }

            public void Share(bool isShare) => SetSharing(isShare);
            /// <summary>
            /// Stands for the replay popup closing: completes the result directly; the restore case
            /// shows a later share does not replace it.
            /// </summary>
            public void ReplayPopupClosed(bool isShare) => ResultSource.SetResult(new Result(isShare));
            public CancellationTokenSource Cancellation => CancellationTokenSource;
        }

        [Fact]
        public async Task A_data_driven_scenario_hands_on_its_share_when_it_ends_unless_the_replay_popup_set_the_result()
        {
            var game = new Game(dataDriven: true);
            var end = new TaskCompletionSource<bool>();
            // Play shares and then waits on end, so the scenario is still running during the next
            // asserts.
            game.Play = async g => { g.Share(true); await end.Task; };
            var started = game.OnStart();
            Assert.Same(game.Cancellation, game.Scenario.Cancellation);
            // While the scenario runs, the share is held back and Result is not complete.
            Assert.False(game.Result.IsCompleted);
            end.SetResult(true);
            await started;
            Assert.True(game.Result.Result.IsShare);

            var replayed = new Game(dataDriven: true);
            // ReplayPopupClosed(false) comes before Share(true), so the result keeps false.
            replayed.Play = g => { g.ReplayPopupClosed(false); g.Share(true); return Task.CompletedTask; };
            await replayed.OnRestore();
            Assert.False(replayed.Result.Result.IsShare);
        }

        [Fact]
        public async Task An_older_scenario_sets_the_result_itself()
        {
            var game = new Game(dataDriven: false);
            game.Play = g => { g.Share(true); return Task.CompletedTask; };
            await game.OnStart();
            // For the older scenario a share alone does not complete Result.
            Assert.False(game.Result.IsCompleted);
        }
    }
}
