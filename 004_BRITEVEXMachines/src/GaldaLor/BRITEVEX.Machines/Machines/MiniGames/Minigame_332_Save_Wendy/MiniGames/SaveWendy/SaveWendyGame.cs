/*
 * Runs a mini-game as a chain of round scenes that share one background scene. Preload builds the
 * first round (or the restored one), the background and, for a fresh game, the start popup;
 * OnStart or OnRestore then makes that round current and loops. Each round returns a state, and
 * its integer value picks the next scene builder; the background is moved onto the new round and
 * the old round is disposed. On Finish, a win or lose popup is shown when replay is unavailable,
 * and its answer completes the result source. The matching preload must run first, since start and
 * restore use the scenes it builds.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame332.Rounds;
using BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy;

namespace BRITEVEX.Machines.MiniGames.MiniGame332 {
    class SaveWendyGame : MiniGameGameBase {
        public const int DefaultHookLife = 3;
        public const int DefaultPeterLife = 3;

        /// <summary>
        /// Order matters: SaveWendy casts each non-Finish WendyGameState to int to index this
        /// array, and OnRestorePreload indexes it with CurrentRoundIndex, so index 0 is the opening
        /// round.
        /// </summary>
        private readonly Func<WendyRoundBase>[] _sceneBuilders = {
            () => new WendyRound(),
            () => new PeterWinRound(),
            () => new HookWinRound()
        };

        private WendyRoundBase _currentRound;
        private StartPopup _startPopup;
        private BackgroundScene _background;

        public SaveWendyGame(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<TaskCompletionSource<Result>> getResultSourceFunc, Func<Task<bool>> isReplayAvailable) : base(getEngineFunc, getProcessorFunc, getResultSourceFunc, isReplayAvailable) {
        }

        public override async Task OnStart() {
            await IntroRound();
        }

        public override async Task OnRestore() {
            WendyRestoreDto restoreDto = Processor.ProcessRestore(new WendyRestoreConverter());
            // Round 0 with no win and no selections counts as a game that never began, so the
            // intro runs again. This must stay identical to the check in OnRestorePreload, which
            // builds _startPopup only in that case.
            if (restoreDto.CurrentRoundIndex == 0 && restoreDto.TotalWin == 0 && restoreDto.SelectedIndexes.Length == 0) {
                await IntroRound();
            }
            else {
                await RestoreRound(restoreDto);
            }
        }

        public override async Task OnStartPreload() {
            _currentRound = await Engine.BuildSceneAsync(_sceneBuilders[0]);
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            _background = await Engine.BuildSceneAsync(() => new BackgroundScene());
        }

        public override async Task OnRestorePreload() {
            WendyRestoreDto restoreDto = Processor.ProcessRestore(new WendyRestoreConverter());
            _currentRound = await Engine.BuildSceneAsync(_sceneBuilders[restoreDto.CurrentRoundIndex]);
            _background = await Engine.BuildSceneAsync(() => new BackgroundScene());
            if (restoreDto.CurrentRoundIndex == 0 && restoreDto.TotalWin == 0 && restoreDto.SelectedIndexes.Length == 0) {
                _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            }
        }

        private async Task IntroRound() {
            // The background gets draw order -1 before it is added under the round scene, the same
            // setup GoToNextRound repeats for each new round.
            _background.Scene.DrawOrder = -1;
            _currentRound.Scene.AddChild(_background.Scene);
            Engine.SetAsCurrentScene(_currentRound.Scene, true);
            await ShowIntroPopup();
            // The first round starts with 0; later rounds receive the amount from the last
            // processor response.
            _currentRound.OnStart(0);
            await SaveWendy();
        }
        
        private async Task RestoreRound(WendyRestoreDto restoreDto) {
            _background.Scene.DrawOrder = -1;
            _currentRound.Scene.AddChild(_background.Scene);
            Engine.SetAsCurrentScene(_currentRound.Scene, true);
            
            _currentRound.OnRestore(restoreDto);
            
            await SaveWendy();
        }

        private async Task SaveWendy() {
            for (;;) {
                _currentRound.TurnOnBackgroundMusic();
                // Background music plays only while the round waits for its outcome from the
                // processor.
                WendyGameState nextStep = await _currentRound.WaitForResult(Processor);
                _currentRound.TurnOffBackgroundMusic();

                if (nextStep == WendyGameState.Finish) {
                    break;
                }

                // For example, a state whose int value is 1 builds PeterWinRound, which then
                // starts with Processor.LastResponse.amount cast to long.
                await GoToNextRound(_sceneBuilders[(int) nextStep]);
                _currentRound.OnStart((long) Processor.LastResponse.amount);
            }

            await FinishPopup();
        }

        private async Task ShowIntroPopup() {
            // The using block disposes the popup once it is closed, so each built popup serves one
            // showing only.
            using (_startPopup) {
                Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
                await _startPopup.WaitForResult();
                Engine.RemovePopup(true);
            }
        }

        /// <summary>
        /// Builds the new round first, detaches the shared background from the old scene, attaches
        /// it to the new one and makes that current. Only then are the old round and its scene
        /// disposed, so the background is never part of the disposed scene.
        /// </summary>
        private async Task GoToNextRound<TNew> (Func<TNew> nextRoundAction)  where TNew:WendyRoundBase {
            var newRound = await Engine.BuildSceneAsync(nextRoundAction);
            if (_currentRound != null) {
                _currentRound.Scene.RemoveChild(_background.Scene);
            }
            
            _background.Scene.DrawOrder = -1;
            newRound.Scene.AddChild(_background.Scene);
            Engine.SetAsCurrentScene(newRound.Scene, true);
            
            if (_currentRound != null) {
                _currentRound.Dispose();
                _currentRound.Scene.Dispose();
            }
            
            _currentRound = newRound;
        }

        private async Task FinishPopup() {
            Func<FinishWinPopup> finishWinFunc = null;
            Func<FinishLosePopup> finishLoseFunc = null;

            // When replay is available, no popup is shown and this method leaves the result source
            // unset.
            bool isReplayAvailable = await IsReplayAvailable();
            if (!isReplayAvailable) {
                // Only ending on PeterWinRound shows the win popup; any other final round shows
                // the lose popup, which is told whether levelAmount is above 1.
                if (_currentRound is PeterWinRound) {
                    FinishWinPopup finishWinPopup = await Engine.BuildSceneAsync(finishWinFunc ?? (finishWinFunc = () => new FinishWinPopup(GetFormula(), GetTotalWin())));
                    using (finishWinPopup) {
                        Engine.AddAsPopup(finishWinPopup.Scene, true, true, 0.5f);
                        bool result = await finishWinPopup.WaitForResult();
                        ResultSource.SetResult(new Result(result));
                    }
                } else {
                    FinishLosePopup  finishLosePopup = await Engine.BuildSceneAsync(finishLoseFunc ??
                                                                                    (finishLoseFunc =
                                                                                        () => new FinishLosePopup(
                                                                                            GetFormula(), GetTotalWin(),
                                                                                            Processor.LastResponse.levelAmount > 1)));
                    using (finishLosePopup) {
                        Engine.AddAsPopup(finishLosePopup.Scene, true, true, 0.5f);
                        bool result = await finishLosePopup.WaitForResult();
                        ResultSource.SetResult(new Result(result));
                    }
                }
            }

            // This cleanup runs whether or not a popup was shown.
            if (_currentRound != null) {
                _currentRound.Dispose();
                _background.Dispose();
            }
        }

        protected override string GetFormula() {
            // With a level multiplier the formula lists amount divided by levelAmount, the total
            // bet, and the multiplier. For example, amount 600 and levelAmount 3 give 200 as the
            // first factor and 3 as the last, followed by GetTotalWin(). Otherwise the base
            // formula is used.
            if (Processor.LastResponse.levelAmount > 1) {
                return $"{(Processor.LastResponse.amount / Processor.LastResponse.levelAmount).ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} X {Processor.LastResponse.levelAmount} = {GetTotalWin()}";
            } 
            
            return base.GetFormula();
        }
    }
}
