/*
 * Runs a two-round mini game on the engine. A fresh start shows a start popup over the selector
 * scene and waits for a selection, while a restore rebuilds only the round named in the saved
 * state. Both paths lead into the picker round and then an optional finish popup. Each preload
 * hook fills the fields that its matching start or restore hook reads, so it must finish first.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.MiniGame275.Requests.Responses;
using BRITEVEX.Machines.MiniGames.MiniGame275.Rounds;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.JsonConverters;
using XLog;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        StartPopup _startPopup;
        SelectorRound _selectorRound;
        PickerRound _pickerRound;
        /// <summary>
        /// Set only on restore. Its round type decides whether play resumes in the selector or
        /// directly in the picker.
        /// </summary>
        RestoreDto _restoreDto;

        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());

            _selectorRound = await Engine.BuildSceneAsync(() => new SelectorRound());
        }

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestorePreload()
        {
            _restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            
            if (_restoreDto.RoundType == RoundType.Selector)
            {
                _selectorRound = await Engine.BuildSceneAsync(() => new SelectorRound());
            }
            else
            {
                _pickerRound = await Engine.BuildSceneAsync(() => new PickerRound(_restoreDto));
            }
        }

        public override async Task OnRestore()
        {
            if (_restoreDto.RoundType == RoundType.Selector)
            {
                Engine.SetAsCurrentScene(_selectorRound.Scene);

                // The restored state is passed on as the selection, so the picker is built from
                // the saved data.
                await Transition(_restoreDto);
            }
            else
            {
                await PickerRound();
            }
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_selectorRound.Scene);

            Engine.AddAsPopup(_startPopup.Scene);

            // The popup is hidden, removed and disposed before the selector starts waiting for
            // input.
            await _startPopup.WaitForResult();

            await _startPopup.HideAnimation();

            Engine.RemovePopup();

            _startPopup.Dispose();

            var horseDto = await _selectorRound.WaitForResult(Processor);

            await Transition(horseDto);
        }

        private async Task Transition(HorseSelectorDto horseDto)
        {
            var pickerTask = Engine.BuildSceneAsync(() => new PickerRound(horseDto));

            await _selectorRound.ShowResults(horseDto);

            // Loops the sun animation while the picker scene builds. Each pass plays a whole
            // rotation, so the picker can be ready a little before the loop ends.
            while (!pickerTask.IsCompleted)
            {
                await _selectorRound.SunRotation();
            }

            _pickerRound = await pickerTask;

            await PickerRound();
        }

        private async Task PickerRound()
        {
            Engine.SetAsCurrentScene(_pickerRound.Scene);

            // After a restore straight into the picker, no selector was built, so this field is
            // still null.
            _selectorRound.DisposeIfNotNull();

            await _pickerRound.WaitForResult(Processor);

            await FinishPopup();
        }

        private async Task FinishPopup()
        {
            var isReplayAvailable = await IsReplayAvailable();

            // When a replay is available, no finish popup is shown and no result is set here.
            if (!isReplayAvailable)
            {
                using (var finishPopup =
                    await Engine.BuildSceneAsync(
                        () =>
                            new FinishPopup(GetFormula(), GetTotalWin())))
                {
                    Engine.AddAsPopup(finishPopup.Scene);

                    var result = await finishPopup.WaitForResult();

                    ResultSource.SetResult(new Result(result));
                }
            }

            // The picker is disposed on both branches.
            _pickerRound.Dispose();
        }
    }
}
