/*
 * Runs a two-stage mini game in which an intro popup leads into a cars round, which leads into a
 * finish popup. The preload methods build the scenes and seed the cars round from the Processor,
 * so they must run before OnStart or OnRestore use those fields. A restored game skips the intro
 * and goes straight to the cars round.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame324.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        private IntroPopup _introPopup;
        private CarsRound _carsRound;

        public override async Task OnStart()
        {
            // The round scene is set as current first, so the intro popup is layered above it.
            Engine.SetAsCurrentScene(_carsRound.Scene, true);
            Engine.AddAsPopup(_introPopup.Scene, true, true, 0.5f);
            
            await _introPopup.WaitForResult();
            await _introPopup.Hide();
            // The popup is removed from the engine before it is disposed, and only then does play
            // begin.
            Engine.RemovePopup(true);
            _introPopup.Dispose();
            
            await CarsRound();
        }

        private async Task CarsRound()
        {
            await _carsRound.WaitForResult(Processor);
            
            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            // When a replay is available, no finish popup or result is produced here, but the
            // round is still disposed.
            var isReplay = await IsReplayAvailable();
            bool b;
            if (!isReplay)
            {
                
                var finishPopup =
                    await
                        Engine.BuildSceneAsync(
                            () => new FinishPopup(GetFormula(), GetTotalWin()));

                Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                var isOK = await finishPopup.WaitForResult();

                var b1 = isOK;
                b = b1;
                // The player's answer from the finish popup becomes the game result.
                ResultSource.SetResult(new Result(b));
                finishPopup.Dispose();
            }
            _carsRound.Dispose();
        }

        public override async Task OnRestore()
        {
            Engine.SetAsCurrentScene(_carsRound.Scene, true);
            await CarsRound();
        }

        public override async Task OnStartPreload()
        {
            _introPopup =
                await
                    Engine.BuildSceneAsync(
                        () => new IntroPopup());
            
            _carsRound =
                await
                    Engine.BuildSceneAsync(
                        () => new CarsRound());

            _carsRound.Init(Processor.ProcessStart(new InitConverter()));
        }

        /// <summary>
        /// Only the cars round is built here, because the restore path never shows the intro popup.
        /// </summary>
        public override async Task OnRestorePreload()
        {
            _carsRound =
                await
                    Engine.BuildSceneAsync(
                        () => new CarsRound());

            _carsRound.Restore(Processor.ProcessRestore(new RestoreConverter()));
        }

        protected override string GetFormula()
        {
            // For example, with totalWin 500 and jackpot 50, the first term is 10.
            return string.Format("{0} x {1} = {2}",
                (Processor.LastResponse.totalWin/Processor.LastResponse.jackpot).ToCommaSeparatedString(),
                Processor.LastResponse.jackpot, GetTotalWin());
        }
    }
}
