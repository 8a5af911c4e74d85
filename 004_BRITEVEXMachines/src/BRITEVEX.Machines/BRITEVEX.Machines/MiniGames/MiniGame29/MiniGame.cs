/*
 * Drives the mini-game's flow on the engine. A preload step builds the scenes first, and OnStart
 * or OnRestore then uses those fields. A fresh start shows the intro popup over the editor scene
 * and then runs the editor round. A restore converts the server's restore response and resumes the
 * round directly. When the round resolves, a finish popup reports the result unless a replay is
 * available, and the editor round is disposed in both cases.
 */
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Logging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.Infra.Managers;
using BRITEVEX.Machines.MiniGames.MiniGame29.Rounds;
using System.Threading.Tasks;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame29
{
	public class MiniGame : MiniGameBaseNewEngine
	{
		private StartPopup _startPopup;
		private EditorRound _editorRound;

		public override async Task OnStart()
		{
			await IntroRound();
		}

		public override async Task OnRestore()
		{
			var svrResponse = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
			await EditorRound(svrResponse);
		}

		public override async Task OnStartPreload()
		{
			// The start path builds both scenes because IntroRound shows the start popup over the
			// editor round.
			_editorRound = await Engine.BuildSceneAsync(() => new EditorRound(Engine));
			_startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
		}

		public override async Task OnRestorePreload()
		{
			// Only the editor round is built here; _startPopup stays null, and the restore path
			// never reaches IntroRound.
			_editorRound = await Engine.BuildSceneAsync(() => new EditorRound(Engine));
		}

		private async Task IntroRound() // Версия игры на новом движке
		{
			Engine.SetAsCurrentScene(_editorRound.Scene);
			Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
			await _startPopup.WaitForResult();
			Engine.RemovePopup();
			_startPopup.Dispose();

			await EditorRound();
		}

		private async Task EditorRound(RestoreDto restoreDto = null)
		{
			// On a fresh start IntroRound has already made this scene current, so only the restore
			// path sets it.
			if (restoreDto != null)
			{
				Engine.SetAsCurrentScene(_editorRound.Scene);
			}

			_editorRound.ToggleBgSound(true);

			if (restoreDto == null)
			{
				await _editorRound.Prepare();
			}
			else
			{
				await _editorRound.Restore(restoreDto);
			}

			await _editorRound.WaitForResult(Processor);

			await FinishPopup();
		}

		private async Task FinishPopup()
		{
			var isReplayAvailable = await IsReplayAvailable();
			// When a replay is available, no finish popup is shown and no result is set here.
			if (!isReplayAvailable)
			{
				using (var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), _editorRound.IsWin)))
				{
					Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
					var isFreePlay = await finishPopup.WaitForResult();
					ResultSource.SetResult(new Result(isFreePlay));
				}
			}

			_editorRound.Dispose();
		}

		protected override string GetFormula()
		{
			// For example, amount 300 and Multiplier 3 give "100 x <totalbet> x 3 = <total win>".
			return $"{(Processor.LastResponse.amount / _editorRound.Multiplier).ToCommaSeparatedString()} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} x {_editorRound.Multiplier} = {GetTotalWin()}";
		}
	}
}
