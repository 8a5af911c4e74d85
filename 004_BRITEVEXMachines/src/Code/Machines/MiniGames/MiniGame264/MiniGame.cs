/*
 * Runs a mini-game in which a start popup is shown over a main round, the round's result sets a
 * multiplier, and a finish popup may end the game. The start path shows and then disposes the
 * start popup before waiting on the round, while the restore path loads saved state into the round
 * and goes straight to waiting. Both paths end in FinishPopup, which shows a popup and reports the
 * player's replay choice only when no replay is available. The main round is disposed in both
 * cases.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame264
{
    using System;
    using System.Threading.Tasks;
    using Common;
    using Common.Popups;
    using Infra;
    using Evtero.Ext;
    using Rounds;

    public class MiniGame : MiniGameBaseNewEngine
    {
        private readonly LibraryRound _mainRound = new LibraryRound();
        private readonly StartPopup _startPopup = new StartPopup();
        /// <summary>
        /// Starts at 1 and is overwritten by the round's result; GetFormula divides the win amount
        /// by it.
        /// </summary>
        private int _multiplier = 1;

        public override async Task OnStart()
        {
            await MainRoundAsync();
        }

        public override async Task OnRestore()
        {
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            Engine.SetAsCurrentScene(_mainRound.Scene, true);
            // The scene is made current before restoring, so the round restores state into a scene
            // that is already on screen.
            await _mainRound.OnRestore(dto);

            _multiplier = await _mainRound.WaitForResult(Processor);

            await FinishPopup();
        }

        public override async Task OnStartPreload()
        {
            await Engine.BuildSceneAsync(() => _mainRound);
            await Engine.BuildSceneAsync(() => _startPopup);
        }

        /// <summary>
        /// Only the main round is built here, because the restore path never shows the start popup.
        /// </summary>
        public override async Task OnRestorePreload()
        {
            await Engine.BuildSceneAsync(() => _mainRound);
        }

        private async Task MainRoundAsync()
        {
            Engine.SetAsCurrentScene(_mainRound.Scene, true);
            Engine.AddAsPopup(_startPopup.Scene, true, true, .5f);

            await _startPopup.WaitForResult();
            await _startPopup.PlayStartSound();

            // The popup is removed from the engine before being disposed, so the engine no longer
            // shows a scene that has been torn down.
            Engine.RemovePopup(true);
            _startPopup.Dispose();

            _multiplier = await _mainRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            var replayable = await IsReplayAvailable();

            FinishPopupBase finishPopup = null;

            // When a replay is available, no popup is shown and no result is set here; only the
            // round is disposed.
            if (!replayable)
            {
                finishPopup = await Engine.BuildSceneAsync(() =>
                {
                    var formulaText = GetFormula();
                    var totalWinText = GetTotalWin();
                    var totalWinTextName = new[]
                    {
                        "txt_totalWinBig"
                    };
                    var formulaTextName = new[]
                    {
                        "txt_formulaTextBig"
                    };
                    return new FinishPopupBase(formulaText, totalWinText, totalWinTextName, formulaTextName,
                        Common.Popups.WinType.None, "btn_backToGame", "ckx_share");
                });

                Engine.AddAsPopup(finishPopup.Scene, true, true, .5f);

                var replay = await finishPopup.WaitForResult();

                // The popup's replay answer is passed on as the mini-game's result.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(replay));

                finishPopup.Dispose();
            }

            _mainRound.Dispose();
        }

        protected override string GetFormula()
        {
            // For example, an amount of 600 with multiplier 3 shows "200 x 3 x bet = total win",
            // splitting the multiplier back out of the amount.
            return string.Format("{0} x {1} x {2} = {3}", (Processor.LastResponse.amount / _multiplier).ToCommaSeparatedString(), _multiplier, Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), GetTotalWin());
        }
    }
}
