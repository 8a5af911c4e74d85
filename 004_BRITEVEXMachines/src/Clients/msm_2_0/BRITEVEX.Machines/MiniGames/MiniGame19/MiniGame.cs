/*
 * Runs one mini game along either a fresh-start path or a restore path, each needing its matching
 * preload method to run first because it uses fields that preload fills. A fresh start shows the
 * start popup over the first panel round, then plays the round. A restore resumes the round at the
 * saved level and last pick. Both paths end with the round's win flag, then a finish popup that
 * sets the result when no replay is available.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using MiniGameEngine.Converter;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame19.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame19 {
    public class MiniGame : MiniGameBaseNewEngine {
        private const float PopupFadeAmount = 0.8f;

        private StartPopup _startPopup;
        private PanelRound _panelRound;

        /// <summary>
        /// Set only in OnRestorePreload and read by OnRestore.
        /// </summary>
        private RestoreDto _restoreDto;

        public override async Task OnStart() {
            await StartPopup();
        }

        public override async Task OnRestore() {
            await MiniGameWorkflow(_restoreDto);
        }

        public override async Task OnStartPreload() {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
            _panelRound = await Engine.BuildSceneAsync(() => new PanelRound(Engine));

            await _panelRound.SetAnimalRound(0);
        }

        public override async Task OnRestorePreload() {
            _restoreDto = Processor.ProcessRestore(new RestoreConverter());
            
            _panelRound = await Engine.BuildSceneAsync(() => new PanelRound(Engine));

            // The saved level is shifted by one, so level 3 opens round index 2.
            await _panelRound.SetAnimalRound(_restoreDto.CurrentLevel - 1);
        }

        private async Task StartPopup() {
            Engine.SetAsCurrentScene(_panelRound.Scene, true);
            Engine.AddAsPopup(_startPopup.Scene, true, true, PopupFadeAmount);
            await _startPopup.WaitForResult();
            Engine.RemovePopup(true);
            _startPopup.Dispose();

            await MiniGameWorkflow();
        }

        private async Task MiniGameWorkflow(RestoreDto restoreDto = null) {
            // A null argument means a fresh start, where StartPopup already set the panel scene.
            if(restoreDto != null) {
                Engine.SetAsCurrentScene(_panelRound.Scene, true);
                _panelRound.RestorePanel(restoreDto);
            }
            // LastPick is null on a fresh start because restoreDto is null there.
            var isWin = await _panelRound.WaitForResult(Processor, restoreDto?.LastPick);
            await FinishPopup(isWin);
        }
        
        private async Task FinishPopup(bool isWin) {
            var isReplayAvailable = await IsReplayAvailable();
            
            // When a replay is available, no finish popup is shown and ResultSource is not set
            // here.
            if (!isReplayAvailable) {
                var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin(), isWin));
                Engine.AddAsPopup(finishPopup.Scene, true, true, PopupFadeAmount);
                var result = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(result));

                finishPopup.Dispose();
            }

            // Runs on both branches, so the panel is disposed whether or not the finish popup
            // appeared.
            _panelRound.Dispose();
        }
    }
}
