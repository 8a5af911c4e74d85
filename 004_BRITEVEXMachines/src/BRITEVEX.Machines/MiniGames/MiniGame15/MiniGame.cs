/*
 * Runs a one-round minigame. On a fresh start, preload builds the tombs round and the start popup;
 * OnStart then shows the round with the popup over it, waits for the popup, and runs the round. On
 * restore, only the round is built; its state is filled from the processor's restore data, and it
 * resumes without the start sound. After the round, a finish popup showing the formula and total
 * win appears only when replay is unavailable, and the player's choice becomes the result. The
 * round is disposed in both cases. Each preload must run before its matching start or restore,
 * since it sets the scene fields.
 */
using System;
using System.Threading.Tasks;
using MiniGames.Rounds.MiniGame15.Rounds;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame15
{
    public class MiniGame : MiniGameBaseNewEngine
	{
        public const int MaxAttempts = 3;

	    private TombsRound _tombsRound;
        private StartPopup _startPopup;

	    public override async Task OnStart()
        {
            await IntroRound();
        }

	    public override async Task OnRestore()
	    {
	        var restoreDto = Processor.ProcessRestore(new RestoreConverter());
            Engine.SetAsCurrentScene(_tombsRound.Scene);
	        await _tombsRound.OnRestore(restoreDto);
            await TombsRound(true);
        }

        public override async Task OnStartPreload()
        {
            _tombsRound = await Engine.BuildSceneAsync(() => new TombsRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

	    public override async Task OnRestorePreload()
	    {
	        _tombsRound = await Engine.BuildSceneAsync(() => new TombsRound());
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_tombsRound.Scene);
            Engine.AddAsPopup(_startPopup.Scene, fadeAmount: 0.5f);
            await _startPopup.WaitForResult();
#pragma warning disable 4014
            Engine.RemovePopup();
#pragma warning restore 4014
            _startPopup.Dispose();

            await TombsRound();
        }

        private async Task TombsRound(bool isRestored = false)
        {
            if(!isRestored)
                _tombsRound.RunStartPopupSound();

            await _tombsRound.WaitForResult(Processor);

            await FinishPopup();
        }

        FinishPopup CreateFinishPopup()
	    {
            return new FinishPopup(GetFormula(), GetTotalWin());
        }
        private async Task FinishPopup()
        {
            // When replay is available, no finish popup is shown and no result is set here.
            var isReplayAvailable = await IsReplayAvailable();
            FinishPopup finishPopup = null;

            if (!isReplayAvailable)
            {
                finishPopup = await Engine.BuildSceneAsync(CreateFinishPopup);
                Engine.AddAsPopup(finishPopup.Scene, fadeAmount: 0.5f);
                var isBackToGame = await finishPopup.WaitForResult();

                ResultSource.SetResult(new Result(isBackToGame));
                finishPopup.Dispose();
            }

            _tombsRound.Dispose();
        }
	}
}
