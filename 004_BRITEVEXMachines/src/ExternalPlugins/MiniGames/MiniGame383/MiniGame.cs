/*
 * Runs a minigame's flow: the preload steps build a pool round scene and a start popup, and the
 * later steps rely on both fields. A fresh start shows the start popup over the pool round,
 * initializes the round from start data once the popup resolves, then plays the round. A restore
 * whose data holds items skips the intro and resumes the round. After the round, a finish popup
 * reports the result unless a replay is available.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Scene;
using Evtero.Serialization;
using NewMinigameEngine.Core;
using NewMinigameEngine.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Common;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame284.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        PoolRound _poolRound;

        StartPopup _startPopup;

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore() // in case of restore

        {
            var restoreDto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());

            // Restore data with no items is treated like a fresh start and goes through the intro
            // instead.
            if (restoreDto.Items.Length > 0)
            {
                // Start data is loaded before the restored state is applied, so the round has its
                // initial setup first.
                Init();
                Engine.SetAsCurrentScene(_poolRound.Scene, true);
                await _poolRound.OnRestore(restoreDto);
                await PoolRound();
                return;
            }
           
            await IntroRound();

        }

        private void Init()
        {
            var initDto = Processor.ProcessStart<InitDto>(new InitConverter());
            _poolRound.Init(initDto);
        }

        public override async Task OnStartPreload()
        {
            _poolRound = await Engine.BuildSceneAsync(() => new PoolRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        public override async Task OnRestorePreload()
        {
            _poolRound = await Engine.BuildSceneAsync(() => new PoolRound());
            _startPopup = await Engine.BuildSceneAsync(() => new StartPopup());
        }

        async Task IntroRound()
        {
            Engine.SetAsCurrentScene(_poolRound.Scene, true);
            Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
            await _startPopup.WaitForResult();
            // The round is initialized only after the player answers the start popup.
            Init();
            Engine.RemovePopup(true);
            _startPopup.Dispose();
            
            await PoolRound();
        }

        private async Task PoolRound()
        {
            _poolRound.BgMusicOn();
            await _poolRound.WaitForResult(Processor);
            _poolRound.BgMusicOff();
            await FinishPopup();
        }
        

        private async Task FinishPopup()
        {
            bool isReplayAvailable = await IsReplayAvailable();
            // When a replay is available, no finish popup is shown and no result is set here.
            if (!isReplayAvailable)
            {
                var finishPopup = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin()));
                Engine.AddAsPopup(finishPopup.Scene, true, true, 0.5f);
                var result = await finishPopup.WaitForResult();
                ResultSource.SetResult(new Result(result));
                finishPopup.Dispose();
            }

            // Runs on both paths, after any finish popup has been disposed.
            _poolRound.Dispose();
        }
    }
}
