/*
 * Runs a two-scene bonus game (a start popup, then a panda round) on an engine, either from the
 * beginning or from saved state. The scenes must be built by the matching preload method before
 * OnStart or OnRestore runs, because the round methods use the stored scene fields directly. A
 * fresh start shows the popup, plays the panda intro, then the round. A restore skips both and
 * resumes the round at a saved index. The round's win flag feeds the finish popup, whose answer
 * completes the shared result source.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame265.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
    internal class BonusGame : IMiniGameBaseNewEngine
    {
        /// <summary>
        /// The engine, processor and result source are held as delegates, so each property read
        /// below calls them again and gets whatever they return at that moment.
        /// </summary>
        private readonly Func<IEvteroEngine> _getEngineFunc;
        private readonly Func<Processor> _getProcessorFunc;
        private readonly Func<TaskCompletionSource<Result>> _getResultSourceFunc;
        private readonly Func<Task<bool>> IsReplayAvailable;
        private StartPopup _startPopup;
        private PandaRound _pandaRound;

        private IEvteroEngine Engine => _getEngineFunc();
        private Processor Processor => _getProcessorFunc();
        private TaskCompletionSource<Result> ResultSource => _getResultSourceFunc();

        public BonusGame(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<TaskCompletionSource<Result>> getResultSourceFunc, Func<Task<bool>> isReplayAvailable)
        {
            this._getEngineFunc = getEngineFunc;
            this._getProcessorFunc = getProcessorFunc;
            this._getResultSourceFunc = getResultSourceFunc;
            this.IsReplayAvailable = isReplayAvailable;
        }

        public async Task OnStart()
        {
            await IntroRound();
        }

        public async Task OnRestore()
        {
            await RestoreRound();
        }

        public async Task OnStartPreload()
        {
            // Both scenes are needed by IntroRound; OnStart relies on this having finished first.
            _startPopup = await Engine.BuildSceneAsync<StartPopup>(() => new StartPopup());
            _pandaRound = await Engine.BuildSceneAsync<PandaRound>(() => new PandaRound());
        }

        public async Task OnRestorePreload()
        {
            // Only the panda round is built here, since a restore never shows the start popup.
            _pandaRound = await Engine.BuildSceneAsync<PandaRound>(() => new PandaRound());
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_pandaRound.Scene);
            // The popup is layered over the panda scene, which is already current, so the round
            // shows behind it.
            Engine.AddAsPopup(_startPopup.Scene, isNeedDeinitializePrev: true, isFadeNeed: true);

            await _startPopup.WaitForResult();
            Engine.RemovePopup();
            // The start popup is disposed once it is answered and is not used again.
            _startPopup.Dispose();

            await PandaIntro();
            await PandaRound();
        }

        private async Task PandaIntro()
        {
            await _pandaRound.Intro();
        }

        private async Task RestoreRound()
        {
            Engine.SetAsCurrentScene(_pandaRound.Scene);
            // The processor turns restore data into a DTO; the panda round takes its state and
            // resumes from its saved index.
            var restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            _pandaRound.OnRestore(restoreDto);
            await PandaRound(restoreDto.RestoreIndex);
        }

        /// <summary>
        /// A fresh start reaches this with the default index 0; a restore passes the saved index.
        /// </summary>
        private async Task PandaRound(int scrollIndex = 0)
        {
            var isWin = await _pandaRound.WaitForResult(scrollIndex, Processor);

            await FinishPopup(isWin);
        }

        private async Task FinishPopup(bool isWin)
        {
            bool isReplayAvailable = await IsReplayAvailable();
            Func<FinishPopup> finishPopup = null;
    
            // The factory runs only when the scene is built, so the formula and total win are read
            // from the processor's latest response at that time.
            finishPopup = () => new FinishPopup(GetFormula(), GetTotalWin(), isWin);

            // When replay is available, no finish popup is shown and the result source is not
            // completed here; only the panda round is disposed.
            if (isReplayAvailable == false)
            {
                var finishPopupScene = await Engine.BuildSceneAsync<FinishPopup>(finishPopup);

                var popup = finishPopupScene;
                Engine.AddAsPopup(popup.Scene);
                var isReplay = await popup.WaitForResult();
                var newResult = isReplay;
                // The popup's boolean answer becomes the game's result and completes the awaited
                // task.
                ResultSource.SetResult(new Result(newResult));

                popup.Dispose();
            }
            _pandaRound.Dispose();
         }

        private string GetFormula()
        {
            // Builds "amount x total bet = total win" from the last response.
            return
                $"{Processor.LastResponse.amount.ToCommaSeparatedString()} x {Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional()} = {GetTotalWin()}";
        }

        private string GetTotalWin()
        {
            return Processor.LastResponse.totalWin.ToCommaSeparatedStringWithFractional();
        }
    }
}
