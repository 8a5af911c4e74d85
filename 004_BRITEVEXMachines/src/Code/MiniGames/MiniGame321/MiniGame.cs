/*
 * Runs a pick-boxes mini game on the new engine. The preload methods build the boxes scene, plus
 * the start popup when it will be shown, and the start and restore methods expect those fields to
 * be filled. A fresh start, or a restore with no selections, shows the intro popup before the
 * boxes round. A restore with selections resumes the round directly. After the round, a finish
 * popup showing the win formula sets the game result unless a replay is available.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame321;
using BRITEVEX.Machines.MiniGames.MiniGame321.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame321
{
	public class MiniGame : MiniGameBaseNewEngine
	{
		public const int DefaultPicks = 3;
		public const long DefaultTotalWinPoints = 0;

		private BoxesRound _boxesRound;
		private StartPopup _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var restoreDto = Processor.ProcessRestore(new RestoreConverter());
            // No box was picked before the interruption, so the game replays the intro instead of
            // resuming.
            if (restoreDto.SelectedIndexes.Length == 0)
            {
                await IntroRound();
            }
            else
            {
                // The using block disposes the boxes scene once the round and finish popup have
                // completed.
                using (_boxesRound = _boxesRound)
                {
                    _boxesRound.OnRestore(restoreDto);
                    Engine.SetAsCurrentScene(_boxesRound.Scene);
                    await BoxesRound();
                }
            }
        }

        public override async Task OnStartPreload()
		{
			_boxesRound = await Engine.BuildSceneAsync(() => new BoxesRound());
			_startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

		public override async Task OnRestorePreload()
		{
			_boxesRound = await Engine.BuildSceneAsync(() => new BoxesRound());
			var restoreDto = Processor.ProcessRestore(new RestoreConverter());
			// Builds the start popup only when OnRestore will take the intro path, mirroring its
			// empty-selection check.
			if (restoreDto.SelectedIndexes.Length == 0)
			{
				_startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
			}
        }

        private async Task IntroRound()
        {
            using (_boxesRound = _boxesRound)
            {
                Engine.SetAsCurrentScene(_boxesRound.Scene);
                await ShowIntroPopup();
                await BoxesRound();
            }
        }

        private async Task ShowIntroPopup()
        {
            using (_startPopup = _startPopup)
            {
                Engine.AddAsPopup(_startPopup.Scene, true, true);
                await _startPopup.WaitForResult();
                Engine.RemovePopup();
            }
        }

        private async Task BoxesRound()
        {
            _boxesRound.TurnOnBackgroundMusic();
            var isBigWin = await _boxesRound.WaitForResult(Processor);
            _boxesRound.TurnOffBackgroundMusic();
            await FinishPopup(isBigWin);
        }

		private async Task FinishPopup(bool isBigWin)
		{
            // When a replay is available, no finish popup is shown and the result is not set here.
            if (!await IsReplayAvailable())
            {
                var fin = Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isBigWin));
                using (var finPopup = await fin)
                {
                    Engine.AddAsPopup(finPopup.Scene, true, true);
                    var result = await finPopup.WaitForResult();
                    ResultSource.SetResult(new Result(result));
                }
            }
        }

        protected override string GetFormula()
		{
			// Joins the last response's amount and total bet with the total win into one display
			// string.
			return $"{Processor.LastResponse.amount.ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
		}
	}
}
