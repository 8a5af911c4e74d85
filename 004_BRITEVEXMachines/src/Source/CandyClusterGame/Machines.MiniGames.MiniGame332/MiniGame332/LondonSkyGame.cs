/*
 * Runs the London Sky mini-game. The preload methods build the round, background and start-popup
 * scenes into fields, and the start and restore paths then use those fields. Both paths read
 * restore data through the processor, using a different converter each. A non-empty selection list
 * sends the game straight back into the round; otherwise it plays the intro popup first. When the
 * round ends, its free-spin outcome decides whether a finish popup is shown. A result is set only
 * when replay is unavailable.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Constants.Converters;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame332.Configs.CandyCluster;
using BRITEVEX.Machines.MiniGames.MiniGame332.Rounds;
using BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.LondonSky;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    internal class LondonSkyGame : MiniGameGameBase
    {
        #region Constants

        public const int FreeSpinBBIndex = 3;

        #endregion

        #region Fields

        /// <summary>
        /// Filled by the preload methods. The using declarations in the intro, restore and popup
        /// methods dispose them when those methods return.
        /// </summary>
        private LondonRound _londonRound;
        private StartPopup _startPopup;
        private BackgroundScene _background;

        #endregion

        public LondonSkyGame(Func<NewMinigameEngine.Core.IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<TaskCompletionSource<NewMinigameEngine.Core.Result>> getResultSourceFunc,
            Func<Task<bool>> isReplayAvailable) : base(getEngineFunc, getProcessorFunc, getResultSourceFunc, isReplayAvailable)
        {
        }

        #region AbstractMethods

        public override async Task OnStart()
        {
            var startDto = Processor.ProcessRestore(new LondonStartConverter());

            await IntroRound(startDto);
        }

        public override async Task OnRestore()
        {
            var restoreDto = Processor.ProcessRestore(new LondonRestoreConverter());

            // Saved selections mean the player was already mid-round, so the intro is skipped.
            // With none, the game starts over as if fresh.
            if (restoreDto.SelectedIndexes.Length > 0)
            {
                await RestoreRound(restoreDto);
            }
            else
            {
                var startDto = Processor.ProcessRestore(new LondonStartConverter());
                await IntroRound(startDto);
            }
        }

        #endregion


        #region PreloadMethods

        public override async Task OnStartPreload()
        {
            _londonRound = await Engine.BuildSceneAsync(() => new LondonRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());

            _background = await Engine.BuildSceneAsync(() => new BackgroundScene());
        }

        public override async Task OnRestorePreload()
        {
            _londonRound = await Engine.BuildSceneAsync(() => new LondonRound());
            _background = await Engine.BuildSceneAsync(() => new BackgroundScene());

            var restoreDto = Processor.ProcessRestore(new LondonRestoreConverter());
            // Repeats the check in OnRestore, so the start popup is built only when the intro path
            // will show it.
            if (restoreDto.SelectedIndexes.Length == 0)
            {
                _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            }
        }

        #endregion

        #region Intro

        private async Task IntroRound(LondonStartDto startDto)
        {
            // These using declarations dispose the round and background only after LondonSkyRound
            // and the finish popup have completed, since both are awaited below.
            using var londonRound = _londonRound;
            using var background = _background;

            _background.Scene.DrawOrder = -1;

            // The background becomes a child of the round scene at draw order -1, so making the
            // round current also shows the background.
            _londonRound.Scene.AddChild(_background.Scene);
            Engine.SetAsCurrentScene(_londonRound.Scene);

            _londonRound.OnStart(startDto);
            await ShowIntroPopup();
            await LondonSkyRound();
        }

        private async Task RestoreRound(LondonRestoreDto restoreDto)
        {
            using var londonRound = _londonRound;
            using var background = _background;

            _background.Scene.DrawOrder = -1;

            _londonRound.Scene.AddChild(_background.Scene);
            Engine.SetAsCurrentScene(_londonRound.Scene);

            _londonRound.OnRestore(restoreDto);

            await LondonSkyRound();
        }

        private async Task ShowIntroPopup()
        {
            // The popup is disposed when this method returns, after it has been removed from the
            // engine.
            using var startPopup = _startPopup;
            
            Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
            await _startPopup.WaitForResult();
            Engine.RemovePopup();
        }

        #endregion

        private async Task LondonSkyRound()
        {
            _londonRound.TurnOnBackgroundMusic();
            // The processor is passed in so the round can resolve the player's picks. The returned
            // flag tells whether free spins were won.
            var isWinFreeSpins = await _londonRound.WaitForResult(Processor);
            _londonRound.TurnOffBackgroundMusic();

            await FinishPopup(isWinFreeSpins);
        }

        private async Task FinishPopup(bool isWinFreeSpins)
        {
            var isReplayAvailable = await IsReplayAvailable();
            // When replay is available, this method sets no result.
            if (!isReplayAvailable)
            {
                // A free-spin win skips the finish popup and reports Result(false). For example,
                // isWinFreeSpins true gives Result(false). A false flag shows the popup, and its
                // answer becomes the result.
                if (!isWinFreeSpins)
                {
                    var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin()));
                    using (finishPopup)
                    {
                        Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                        var isWinBonus = await finishPopup.WaitForResult();
                        ResultSource.SetResult(new NewMinigameEngine.Core.Result(isWinBonus));
                    }
                }
                else
                {
                    ResultSource.SetResult(new NewMinigameEngine.Core.Result(false));
                }
            }
        }
    }
}
