/*
 * Runs a single-round minigame in a fixed order: a preload hook builds the scenes, then the start
 * or restore hook runs the round and ends with the finish step. A fresh start shows the start
 * popup over the round scene first. A restore converts saved state and feeds it to the round
 * before resuming. Helper holds static utilities for arrays, distance-based durations and item
 * touchability.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Common.Dtos;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Utils;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Built in both preload hooks and disposed at the end of FinishPopup, so it lives for the
        /// whole game.
        /// </summary>
        private Round0 _round0;
        /// <summary>
        /// Built only in OnStartPreload, so IntroRound depends on that preload having run.
        /// </summary>
        private StartPopupBase _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            // The round scene is made current before the restored state is applied to it.
            Engine.SetAsCurrentScene(_round0.Scene, true);

            var restoreState = Processor.ProcessRestore(new MiniGame334RestoreConverter());
            await _round0.OnRestore(restoreState);

            await Round0();
        }

        public override async Task OnStartPreload()
        {
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopupBase("btn_start"));
            _round0 = await Engine.BuildSceneAsync(() => new Round0());

        }

        public override async Task OnRestorePreload()
        {
            _round0 = await Engine.BuildSceneAsync(() => new Round0());
        }

        /// <summary>
        /// Passed to BuildSceneAsync as a factory, so the formula and total win are read only when
        /// the finish popup is built.
        /// </summary>
        private BRITEVEX.Machines.MiniGames.Common.Popups.FinishPopupBase createPopup()
        {
            string formula = GetFormula(); 
            string totalWin = GetTotalWin();

            string[] stringTxtValues = { "total_win" };
            string[] stringCloudValues = { "txt_formula" };

            return new FinishPopupBase(formula, totalWin, stringTxtValues, stringCloudValues, Common.Popups.WinType.None, "btn_backToGame", "ckx_share");
        }

        private async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_round0.Scene, true);

            Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);

            await _startPopup.WaitForResult();
            Engine.RemovePopup(true);
            
            

            // The start popup is not reused after this, so it is disposed once it has been
            // removed.
            _startPopup.Dispose();

            await Round0();
        }

        private async Task Round0()
        {

            await _round0.WaitForResult(Processor);
            await FinishPopup(false);
        }

        private async Task FinishPopup(bool isBigWin)
        {
            var isReplayAvailable = await IsReplayAvailable();

            // When a replay is available, no finish popup is shown and no result is set here.
            if (!isReplayAvailable)
            {
                using (var finishPopup = await Engine.BuildSceneAsync(createPopup))
                {
                    Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                    var replay = await finishPopup.WaitForResult();
                    ResultSource.SetResult(new Result(replay));
                }
            }

            // Runs in both branches, freeing the round scene after the finish step.
            _round0.Dispose();
        }
    }

    public class Helper
    {
        public static void InitArrayWithValue(int[] array, int defaultValue)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = defaultValue;
            }
        }

        public static int CalcDuration(SceneObject from, SceneObject to)
        {
            var delta = Vector2D.Distance(from.Model.WorldPosition, to.Model.WorldPosition);
            // Scales the distance so that 1287 maps to 2000 and 643.5 maps to 1000; Math.Round
            // uses banker's rounding, so 0.5 becomes 0.
            return (int) Math.Round(delta * 2000f / 1287f, 0);
        }


        public static void MakeItemsTouchability(NewMinigameEngine.Core.SelectionItem[] itemsArr, bool touchable)
        {
            foreach (var item in itemsArr)
            {
                item.Item.IsTouchable = touchable;
            }
        }
        public static void MakeNotSelectedItemsTouchable(NewMinigameEngine.Core.SelectionItem[] itemsArr,
            int[] marksArr)
        {
            // itemsArr must be at least as long as marksArr; items with any other mark keep their
            // current touchability.
            for (int i = 0; i < marksArr.Length; i++)
            {
                if (marksArr[i] == -666)
                {
                    itemsArr[i].Item.IsTouchable = true;
                }
            }

        }
       
    }

}
