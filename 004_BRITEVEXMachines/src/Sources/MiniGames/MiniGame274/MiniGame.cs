/*
 * Runs one mini-game session. Preload builds the scenes into fields. A fresh start then shows the
 * pets round with an intro popup over it, while a restore loads saved state into the pets round
 * and skips the intro. Both paths play the pets round, then either set the result from a finish
 * popup or, when a replay is available, leave it unset.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame274 {
    #region Using Directives

    using System;
    using System.Threading.Tasks;

    using BRITEVEX.Machines.MiniGames.Infra;
    using BRITEVEX.Machines.MiniGames.MiniGame274.Rounds;
    using Evtero.Ext;
    using NewMinigameEngine.Core;

    #endregion

    public class MiniGame : MiniGameBaseNewEngine {
        private PetsRound _petsRound;
        private StartPopup _startPopup;

        public override async Task OnStart() {
            await IntroRound();
        }

        public override async Task OnRestore() {
            var restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            // The using block disposes the preloaded pets round once the round and finish popup
            // end, so it depends on OnRestorePreload having built it first.
            using (var petsRound = _petsRound) {
                _petsRound.OnRestore(restoreDto);
                Engine.SetAsCurrentScene(_petsRound.Scene, true);
                await PetsRound();
            }
        }

        public override async Task OnStartPreload() {
            _petsRound = await Engine.BuildSceneAsync(() => new PetsRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        /// <summary>
        /// Only the pets round is built here, so the restore path has no start popup and must not
        /// reach ShowIntroPopup.
        /// </summary>
        public override async Task OnRestorePreload() {
            _petsRound = await Engine.BuildSceneAsync(() => new PetsRound());
        }

        private async Task IntroRound() {
            using (var petsRound = _petsRound) {
                Engine.SetAsCurrentScene(_petsRound.Scene, true);
                await ShowIntroPopup();
                await PetsRound();
            }
        }

        private async Task ShowIntroPopup() {
            using (var startPopup = _startPopup) {
                // The start popup is disposed as soon as the player answers, before the pets round
                // begins.
                Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
                await _startPopup.WaitForResult();
                Engine.RemovePopup(true);
            }
        }

        private async Task PetsRound() {
            // The music stays on only while awaiting the round's outcome, which reports whether it
            // was a big win.
            _petsRound.TurnOnBackgroundMusic();
            var isBigWin = await _petsRound.WaitForResult(Processor);
            _petsRound.TurnOffBackgroundMusic();
            await FinishPopup(isBigWin);
        }

        private async Task FinishPopup(bool isBigWin) {
            var isReplayAvailable = await IsReplayAvailable();
            // When a replay is available, no finish popup is built and no result is set here.
            if (isReplayAvailable == false) {
                var finishPopup =
                    await Engine.BuildSceneAsync(
                        () => new FinishPopup(GetFormula(), GetTotalWin(), isBigWin));
                using (finishPopup) {
                    Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                    var result = await finishPopup.WaitForResult();
                    ResultSource.SetResult(new Result(result));
                }
            }
        }

        protected override string GetFormula() {
            // If multiplayer is 1 or less, the formula is amount X bet = win. Otherwise the amount
            // is divided back, so an amount of 600 with multiplayer 3 gives 200 X 3 X bet = win.
            if (Processor.LastResponse.multiplayer <= 1)
                return string.Format("{0} X {1} = {2}", Processor.LastResponse.amount.ToCommaSeparatedString(),
                    Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), GetTotalWin());
            return string.Format("{0} X {1} X {2} = {3}",
                (Processor.LastResponse.amount / Processor.LastResponse.multiplayer).ToCommaSeparatedString(),
                Processor.LastResponse.multiplayer,
                Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), GetTotalWin());
        }
    }
}
