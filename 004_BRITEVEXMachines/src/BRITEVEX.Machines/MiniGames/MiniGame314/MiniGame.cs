/*
 * Runs a one-round mini game on the engine. Preload builds the beer round scene, plus the start
 * popup on a fresh start. Start shows the intro popup and then plays the round, while restore
 * loads saved data through the processor and resumes the round with its saved random index. After
 * the round, unless a replay is available, a finish popup shows the formula and total win, and its
 * answer becomes the game's result.
 */
using System;
using BRITEVEX.Etc;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame314.Rounds;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame314
{
    public class MiniGame: MiniGameBaseNewEngine
    {
        /// <summary>
        /// Passed as the random index on a fresh start, where no restored index exists.
        /// </summary>
        public const Int32 RoundIndexEmpty = -1;

        BeerRound _beerRound;
        StartPopup _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            // Needs OnRestorePreload to have built _beerRound first; the start popup is not built
            // on this path, so the intro is skipped.
            var dto = Processor.ProcessRestore(new RestoreConverter());

            // Disposes the round scene only after the round and the finish popup have both
            // completed.
            using (var beerRound = _beerRound)
            {
                _beerRound.OnRestore(dto);

                Engine.SetAsCurrentScene(_beerRound.Scene, isNeedDeinitializePrev: true);
                await BeerRound(dto.RandomIndex);
            }
        }

        public override async Task OnStartPreload()
        {
            _beerRound = await Engine.BuildSceneAsync(() => new BeerRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        public override async Task OnRestorePreload()
        {
            _beerRound = await Engine.BuildSceneAsync(() => new BeerRound());
        }

        async Task IntroRound()
        {
            using (var beerRound = _beerRound)
            {
                Engine.SetAsCurrentScene(_beerRound.Scene, isNeedDeinitializePrev: true);
                await ShowIntroPopup();
                await BeerRound(RoundIndexEmpty);
            }
        }

        async Task ShowIntroPopup()
        {
            using (var startPopup = _startPopup)
            {
                Engine.AddAsPopup(_startPopup.Scene, isNeedDeinitializePrev: true, isFadeNeed: true, fadeAmount: 0.5f);
                await _startPopup.WaitForResult();
                // Removes the popup only after the player's answer arrives, and before the popup
                // is disposed.
                Engine.RemovePopup(true);
            }
        }

        async Task BeerRound(Int32 randomIndex)
        {
            _beerRound.TurnOnBackgroundMusic();
            await _beerRound.WaitForResult(Processor, randomIndex);
            _beerRound.TurnOffBackgroundMusic();

            await FinishPopup();
        }

        async Task FinishPopup()
        {
            var isReplayAvailable = await IsReplayAvailable();

            // With a replay available, this method shows no finish popup and sets no result.
            if (isReplayAvailable)
                return;

            using (var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin())))
            {
                Engine.AddAsPopup(finishPopup.Scene, isNeedDeinitializePrev: true, isFadeNeed: true, fadeAmount: 0.5f);
                var result = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(result));
            }
        }

        /// <summary>
        /// Reads amount and total bet from the processor's last response, so it is only valid after
        /// a round has been processed.
        /// </summary>
        protected override String GetFormula() => $"{Processor.LastResponse.amount.ToCommaSeparatedString()} X {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
    }
}
