/*
 * Runs one round of a mini-game framed by popups. Preload builds the scenes first. Start, or a
 * restore with no stored results, shows the intro over the initialised round. A restore with
 * stored results resumes the round directly. Once the round returns its result, a winner popup
 * plays and the round shows the result. Unless replay is available, a finish popup then shows the
 * formula and total win, and its answer becomes the game result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MiniGames;
using MiniGames.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame327.Rounds;
using IntroPopup = BRITEVEX.Machines.MiniGames.MiniGame327.Rounds.IntroPopup;
using FinishPopup = BRITEVEX.Machines.MiniGames.MiniGame327.Rounds.FinishPopup;

namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Background fade for all three popups, passed to each AddAsPopup call.
        /// </summary>
        private const float PopupFadeAmount = 0.85f;
        private IntroPopup _introPopup;
        private CreatureRound _round;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var restoreDto = Processor.ProcessStart(new RestoreConverter());
            // Stored results mean the round was already under way, so its state is restored and
            // the intro is skipped. OnRestorePreload tests the same condition, so `_round` is
            // built whenever this branch runs.
            if (restoreDto.AllResults.Any())
            {
                _round.Restore(restoreDto);
                Engine.SetAsCurrentScene(_round.Scene, true);
                await Round();
            }
            else
            {
                await IntroRound();
            }
        }

        public override async Task OnStartPreload()
        {
            _introPopup = await Engine.BuildSceneAsync(() => new IntroPopup());
            _round = await Engine.BuildSceneAsync(() => new CreatureRound());
        }

        public override async Task OnRestorePreload()
        {
            var restoreDto = Processor.ProcessStart(new RestoreConverter());
            // With stored results only the round scene is built, since OnRestore never shows the
            // intro. Otherwise both scenes are built so IntroRound has its popup.
            if (restoreDto.AllResults.Any())
            {
                _round = await Engine.BuildSceneAsync(() => new CreatureRound());
            }
            else
            {
                await OnStartPreload();
            }
        }

        private async Task IntroRound()
        {
            var init = Processor.ProcessStart(new InitConverter());
            // The round is set up and shown first so it sits behind the faded intro popup.
            _round.Init(init);
            Engine.SetAsCurrentScene(_round.Scene, true);
            Engine.AddAsPopup(_introPopup.Scene, true, true, PopupFadeAmount);
            await _introPopup.WaitForResult();
            Engine.RemovePopup(true);
            _introPopup.Dispose();
            await Round();
        }

        private async Task Round()
        {
            var dto = await _round.WaitForResult(Processor);
            await ShowFinishAnim(dto);
        }

        private async Task ShowFinishAnim(RoundDto dto)
        {
            var winnerPopup = await Engine.BuildSceneAsync(() => new WinnerPopup());
            Engine.AddAsPopup(winnerPopup.Scene, true, true, PopupFadeAmount);
            await winnerPopup.Show(dto);
            Engine.RemovePopup(true);
            winnerPopup.Dispose();
            await _round.ShowResult(dto);
            await FinishPopup(dto.WinAll);
        }

        private async Task FinishPopup(bool isWon)
        {
            // When replay is available, no finish popup is shown and no result is set here.
            var isReplayAvailable = await IsReplayAvailable();
            if (isReplayAvailable == false)
            {
                Func<FinishPopup> f = () => new FinishPopup(GetFormula(), GetTotalWin(), isWon);
                var finishPopup = await Engine.BuildSceneAsync(f);
                Engine.AddAsPopup(finishPopup.Scene, true, true, PopupFadeAmount);
                var isMutationCounterChanged = await finishPopup.WaitForResult();
                // The finish popup's bool answer becomes the game's result.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(isMutationCounterChanged));
                finishPopup.Dispose();
            }
            // Runs on both branches and ends the round scene after its result is shown.
            _round.Dispose();
        }
    }
}
