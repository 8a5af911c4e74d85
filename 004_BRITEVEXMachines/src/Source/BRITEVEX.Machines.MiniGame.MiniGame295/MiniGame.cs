/*
 * Runs a bonus mini-game. On a fresh start it builds the flowers round and a start popup, shows
 * the popup over the round, and then plays the round. On restore it builds only the round, loads
 * the restored data into it, and resumes play. Both paths end in FinishPopup, which stops the
 * music and, when no replay is available, shows a win popup and reports its answer. The preload
 * overrides must run first, because they set the scene fields that the other methods use.
 */
using System;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame295.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        public const int DefaultPicks = 4;
        public const int DefaultMultiplier = 1;
        public const long DefaultTotalWinPoints = 0;

        private FlowersRound _flowersRound;
        private StartPopup _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var dto = Processor.ProcessRestore(new RestoreConverter());
            // The restored data goes into the round before the round becomes the current scene and
            // play resumes.
            _flowersRound.OnRestore(dto);
            Engine.SetAsCurrentScene(_flowersRound.Scene);
            await FlowersRound();
        }

        public override async Task OnStartPreload()
        {
            _flowersRound = await Engine.BuildSceneAsync(() => new FlowersRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        public override async Task OnRestorePreload()
        {
            _flowersRound = await Engine.BuildSceneAsync(() => new FlowersRound());
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_flowersRound.Scene);
            // The popup is added over the round scene, which was just made current.
            Engine.AddAsPopup(_startPopup.Scene);
            await _startPopup.WaitForResult();
            await _startPopup.AnimateBug();
            Engine.RemovePopup();
            // The start popup is only built on the fresh-start path, so it is disposed here once
            // its intro finishes.
            _startPopup.Dispose();
            await FlowersRound();
        }

        private async Task FlowersRound()
        {
            _flowersRound.TurnOnBackgroundMusic();
            await _flowersRound.WaitForResult(Processor);
            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            var replayAvailable = await IsReplayAvailable();
            _flowersRound.TurnOffBackgroundMusic();
            // When a replay is available, no popup is shown and no result is set here.
            if (!replayAvailable)
            {
                var popup = await Engine.BuildSceneAsync(() => new Rounds.FinishPopup(GetFormula(),
                    GetTotalWin()));
                Engine.AddAsPopup(popup.Scene);
                var result = await popup.WaitForResult();
                // The popup's bool answer becomes the mini-game's result.
                ResultSource.SetResult(new Result(result));
                popup.Dispose();
            }

            // The round is disposed on both branches.
            _flowersRound.Dispose();
        }
    }
}
