/*
 * Runs a single-round bonus game through either a start path or a restore path. A preload method
 * must run first: OnStartPreload builds both the round scene and the intro popup, while
 * OnRestorePreload builds only the round. OnStart passes the processor's start data (pick count
 * and goals) to the round, and OnRestore passes it the restore data. Both then run DoRound, which
 * shows the round, waits for its result, ends it and completes ResultSource with the flag returned
 * by FinishPopup.
 */
using System;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Common;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class BonusGameScenario : MiniGameScenarioBase
    {
        private StartPopupBase _introPopup;

        private Round0 _round0;

        public BonusGameScenario(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<TaskCompletionSource<Result>> getResultSourceFunc, Func<Task<bool>> isReplayAvailable, Controllers.PreloaderResults.AdditionalBonusGameParams additionalParams)
            : base(getEngineFunc, getProcessorFunc, getResultSourceFunc, isReplayAvailable, additionalParams) { }

        public override async Task OnStart()
        {
            var startDto = Processor.ProcessStart(new StartBonusGameConverter());
            // The round must have its pick count and goals before DoRound calls Start.
            _round0.SetStartInfo(startDto.PickCount, startDto.Goals);

            await Round0Async();
        }

        public override async Task OnRestore()
        {
            var dominoRestoreDto = Processor.ProcessRestore(new RestoreBonusGameConverter());

            await _round0.OnRestore(dominoRestoreDto);

            // Passing true skips the intro popup, which OnRestorePreload never builds, so
            // _introPopup would be null on this path.
            await DoRound(true);
        }

        public override async Task OnStartPreload()
        {
            _round0 = await Engine.BuildSceneAsync<Round0>(() => new Round0(AdditionalParams));
            _introPopup = await Engine.BuildSceneAsync(() => new StartPopupBase("btn_backToGame"));
        }

        public override async Task OnRestorePreload()
        {
            _round0 = await Engine.BuildSceneAsync<Round0>(() => new Round0(AdditionalParams));
        }

        private Task Round0Async()
        {
            return DoRound();
        }

        private async Task DoRound(bool isRestoring = false)
        {
            // The local copy lets the finally block dispose the round even if an exception
            // interrupts the sequence.
            var round0 = _round0;
            try
            {
                Engine.SetAsCurrentScene(_round0.Scene);

                if (!isRestoring)
                {
                    //add start popup
                    Engine.AddAsPopup(_introPopup.Scene, true, true);
                    // The popup switches to its "play" state only after the player answers, and it
                    // is removed and disposed before the round starts.
                    await _introPopup.WaitForResult();
                    await _introPopup.Scene.ToStateAsync("play");

                    Engine.RemovePopup(isNeedDeinitialize: true);
                    _introPopup.Dispose();
                }

                await _round0.Start();

                await _round0.WaitForResult(Processor);
                var endTask = _round0.End();
                // End may return no task, so it is awaited only when one is returned.
                if (endTask != null)
                {
                    await endTask;
                }

                bool eof = await FinishPopup();

                _round0.Dispose();


                ResultSource.SetResult(new Result(eof));
            }
            finally
            {
                round0?.Dispose();
            }
        }

        private async Task<bool> FinishPopup()
        {
            var isReplayAvalialbe = await IsReplayAvailable.Invoke();
            var finish = false;
          
            // The finish popup appears only when no replay is available; otherwise the method
            // returns false without showing anything.
            if (!isReplayAvalialbe)
            {
                var winType = _round0.IsJackpot() ?Common.Popups.WinType.Jackpot : Common.Popups.WinType.Bonus;
                var popup = await Engine.BuildSceneAsync(() => new FinishPopupBase(GetFormula(), GetTotalWin(), new[] { "txt_totalWinBig" }, new[] { "txt_formulaTextBig" }, winType, "btn_backToGame", "ckx_share"));
                Engine.AddAsPopup(popup.Scene, true, true);

                finish = await popup.WaitForResult();

                Engine.RemovePopup(isNeedDeinitialize: true);
                popup.Dispose();
            }

            return finish;
        }
    }
}
