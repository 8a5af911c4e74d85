/*
 * Runs a two-round minigame: an intro round whose integer result starts an auction round, followed
 * by a finish popup. Both rounds sit in an ItemSwitcher, each paired with the async handler that
 * drives it. Preload methods build the current round's scene, and OnStart or OnRestore then make
 * that scene current and run its handler. On restore, the switcher advances to the auction round
 * when the restored data carries both icons and values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Common;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame17.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame17
{    
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Filled by GetFormula with the response amount, the total bet and the total win.
        /// </summary>
        private const string FormulaText = "{0} X {1} = {2}";
        private readonly ItemSwitcher<BaseRound> _rounds;
		/// <summary>
		/// Set in OnRestorePreload and read by OnRestore, so the preload must run first for
		/// restored data to reach the round.
		/// </summary>
		private RestoreDto _restoreDto;

        public MiniGame()
        {
			_rounds = new ItemSwitcher<BaseRound>(new List<KeyValuePair<BaseRound, Func<Task>>>
			{
				new KeyValuePair<BaseRound, Func<Task>>(new IntroRound("bonus/intro/scene.object"), IntroRoundAsync),
				new KeyValuePair<BaseRound, Func<Task>>(new AuctionRound("bonus/round0/scene.object"), AuctionRoundAsync)
			});
        }

		public override async Task OnStart()
		{
			Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);
			await _rounds.RunCurActionAsync();
		}

        public override async Task OnRestore()
        {
			Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);

			await _rounds.CurrentItem.OnRestore(_restoreDto);
		    await _rounds.RunCurActionAsync();
        }

		public override async Task OnStartPreload()
		{
			var auctionDto = Processor.ProcessStart<AuctionDto>(new StartConverter());
			await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
			// On a fresh start the current round is still the intro, so the start response's icons
			// go to the intro round.
			_rounds.CurrentItem.Start(auctionDto.Icons);
		}

		public override async Task OnRestorePreload()
		{
			_restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());

			if (_restoreDto.Icons != null && _restoreDto.Values != null)
			{
				// Icons and values both being present means the auction was under way, so the
				// restore skips the intro.
				_rounds.MoveNext();
			}

			await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
		}

		private async Task IntroRoundAsync()
		{
			// The intro's result is cast to int and passed to the auction round's Start.
			var intValue = (int)await _rounds.CurrentItem.WaitForResult(Processor);

			_rounds.MoveNext();

			await Engine.BuildSceneAsync(() => _rounds.CurrentItem);

			_rounds.CurrentItem.Start(intValue);
			Engine.SetAsCurrentScene(_rounds.CurrentItem.Scene, true);

			// The intro round is disposed only after the auction scene has become current.
			_rounds.PreviousItem.DisposeIfNotNull();

			await _rounds.RunCurActionAsync();
		}

	    private async Task AuctionRoundAsync()
	    {
		    await _rounds.CurrentItem.WaitForResult(Processor);

		    await FinishPopup();
	    }

		private async Task FinishPopup()
		{
		    var isReplayAvailable = await IsReplayAvailable();
			// When replay is available, no popup is shown and no result is set here, but the
			// current round is still disposed.
			if (!isReplayAvailable)
			{
				var executedPopup = await Engine.BuildSceneAsync(() => new FinishPopupBase(GetFormula(), GetTotalWin(), new[] { "txt_totalWin" }, new[] { "txt_formulaText" }, Common.Popups.WinType.None, "btn_backToGame", "ckx_share"));
				Engine.AddAsPopup(executedPopup.Scene, true, true);

				var result = await executedPopup.WaitForResult();

				ResultSource.SetResult(new Result(result));
				executedPopup.Dispose();
			}

			_rounds.CurrentItem.Dispose();
		}


		protected override string GetFormula()
		{
			return string.Format(
				FormulaText, Processor.LastResponse.amount.ToCommaSeparatedString(),
				Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(),
				GetTotalWin());
		}
	}
}
