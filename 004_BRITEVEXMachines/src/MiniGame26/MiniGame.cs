/*
 * Runs a card minigame as a chain of async steps: a preload method builds the scenes, a fresh
 * start shows a start popup over the card scene before the card round, and a restore applies saved
 * state to the card scene before continuing the round. OnStart and OnRestore rely on the matching
 * preload having assigned the scene fields. After the round, a finish popup appears only when no
 * replay is available, and the card round scene is disposed either way.
 */
using System;
using System.Threading.Tasks;
using ReelsEngine.MachineModel.Results;
using SYDENOR.Common.Utilities.Extensions;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame26.Rounds;
using MinigameEngine.Managers;
using NewMinigameEngine.Infra;
using ReelsEngine.MachineModel.Processing;

namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Zero-based, so the finish popup's flag is true only when four rounds were won.
        /// </summary>
        public const int LastRoundIndex = 3;

        private CardGameRound _cardGameRound;
        private StartPopup     _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore() {
            var restoreDto = Processor.ProcessRestore(new RestoreConverter());

            // The card scene is made current before saved state is applied; play then resumes
            // through the same round-and-finish path as a fresh start.
            Engine.SetAsCurrentScene(_cardGameRound.Scene);
            await _cardGameRound.OnRestore(restoreDto);
            await CardGameRound();
        }


        public override async Task OnStartPreload()
        {
            _cardGameRound = await Engine.BuildSceneAsync(() => new CardGameRound());

            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        public override async Task OnRestorePreload() {
            _cardGameRound = await Engine.BuildSceneAsync(() => new CardGameRound());
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_cardGameRound.Scene);

            Engine.AddAsPopup(_startPopup.Scene, true, true);

            await _startPopup.WaitForResult();

            // The start popup is removed and disposed before the card round begins.
            Engine.RemovePopup();

            _startPopup.Dispose();

            await CardGameRound();
        }

        private async Task CardGameRound()
        {
            var isWin = await _cardGameRound.WaitForResult(Processor);

            _cardGameRound.TurnOffBackgroundMusic();

            // The value from WaitForResult is used as the count of rounds won.
            var winRoundsCount = isWin;

            await FinishPopup(winRoundsCount);
        }

        private async Task FinishPopup(int winRoundsCount)
        {
            var isReplayAvailable = await IsReplayAvailable();

            FinishPopup finishPopup;

            if (!isReplayAvailable)
            {
                // Example: winRoundsCount 4 gives 4 - 1 = 3, equal to LastRoundIndex, so the last
                // argument is true.
                finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), winRoundsCount, winRoundsCount - 1 == LastRoundIndex));

                Engine.AddAsPopup(finishPopup.Scene, true, true);

                var isReplayWanted = await finishPopup.WaitForResult();

                // The result is set only on this branch.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(isReplayWanted));

                finishPopup.Dispose();
            }
            _cardGameRound.Dispose();
        }
    }
}
