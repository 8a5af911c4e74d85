/*
 * Runs a multi-level bonus round. Preload builds the cockpit scene and a level scene, plus the
 * intro popup on a fresh start. Start or restore then hands control to a loop that plays levels
 * until one ends the run. Level scenes come from a factory table indexed by level, and each
 * finished scene is disposed after the cockpit moves on. Each preload method must run before its
 * start or restore method, which read the fields it fills.
 */
using Newtonsoft.Json;
using NewMinigameEngine.Core;
using Evtero.Ext;
using SF.Sync.Converts;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame10.Rounds;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame10
{
    public class NautilusBonusGame : MiniGameBaseNewEngine
    {
        #region Consts
        private const float Delay = 1500f; 
        #endregion

        #region Privates
        private NautilusIntroPopup _introPopup;
        private NautilusCockpitScene _cockpitScene;
        private NautilusLevelScene _levelScene;
        private NautilusLevelScene _nextLevelScene;
        private RestoreDto _dto;
        /// <summary>
        /// Indexed by level number from 0, so every lookup must stay within 0 to 3.
        /// </summary>
        private readonly Func<NautilusLevelScene>[] _levelBuilder = new Func<NautilusLevelScene>[]
        {
            () => new JellyfishScene(),
            () => new FishScene(),
            () => new CreatureScene(),
            () => new ChestScene()
        }; 
        #endregion

        public override async Task OnStart()
        {
            using (var _scene = _cockpitScene)
            {
                Engine.SetAsCurrentScene(_cockpitScene.Scene);
                await ShowIntro();
                await DeepSeek();
            }
        }

        public override async Task OnRestore()
        {
            using (var _scene = _cockpitScene)
            {
                // Input stays off while the saved result is replayed on the restored level scene.
                _levelScene.SetTouchable(false);
                Engine.SetAsCurrentScene(_cockpitScene.Scene);

                using (var levelScene = _levelScene)
                {
                    await levelScene.SeekResult(_dto);
                    await _cockpitScene.GotoNextLevelScene(_nextLevelScene);
                }
                _levelScene = _nextLevelScene;

                await DeepSeek();
            }
        }

        public override async Task OnStartPreload()
        {
            var preloadTask = OnPreload(0, 0);
            var introTask = Engine.BuildSceneAsync(() => new NautilusIntroPopup());
            await preloadTask;
            _introPopup = await introTask;
        }

        public override async Task OnRestorePreload()
        {
            // Restore rebuilds the level before the saved one: a saved Level of 2 preloads
            // FishScene (index 1) and prebuilds CreatureScene (index 2) as the next scene, so
            // Level must be 1 to 3.
            _dto = Processor
                       .ProcessRestore<RestoreDto>(new RestoreConverter());
            var preloadTask = OnPreload(_dto.Level - 1, _dto.TotalWin);

            _nextLevelScene = await Engine.BuildSceneAsync(_levelBuilder[_dto.Level]);
            await preloadTask;
        }

        private async Task OnPreload(int level, long totalWin)
        {
            var levelTask = Engine.BuildSceneAsync(_levelBuilder[level]);
            var cockpitTask = Engine.BuildSceneAsync(() => new NautilusCockpitScene());
            _levelScene = await levelTask;
            _cockpitScene = await cockpitTask;
            _cockpitScene.SetLevelScene(_levelScene, totalWin);
        }

        private async Task DeepSeek()
        {
            // A true result means advance; each pass builds the entry at the current Level plus
            // one, which the table allows only up to Level 2.
            while (await _cockpitScene.PlayLevel(Processor))
            {
                // Disposes the finished level scene only after the cockpit has switched to the
                // next one.
                using (var previousLevelScene = _levelScene)
                {                    
                    _nextLevelScene = await Engine.BuildSceneAsync(_levelBuilder[_levelScene.Level + 1]);
                    await _cockpitScene.GotoNextLevelScene(_nextLevelScene);
                }
                _levelScene = _nextLevelScene;
            }
            // The last level scene is kept until the win popup closes, since its Lose flag is
            // passed to that popup.
            using (var previousLevelScene = _levelScene)
            {
                _cockpitScene.TurnOffBgSound();
                await _cockpitScene.Scene.WaitAsync(Delay);
                await ShowWin(_levelScene.Lose);
            }
        }

        private async Task ShowIntro()
        {
            using (var popup = _introPopup)
            {
                Engine.AddAsPopup(_introPopup.Scene, true, true);
                await _introPopup.Show();
                Engine.RemovePopup(true);
            }
            // Cleared because the using block above has already disposed the popup.
            _introPopup = null;
        }

        private async Task ShowWin(bool lose)
        {
            // When a replay is available, no popup is built and no result is set here.
            if (await IsReplayAvailable())
                return;

            var winPopup = await Engine
                                    .BuildSceneAsync(() => new NautilusWinPopup(lose, GetFormula(), GetTotalWin()));

            using (var popup = winPopup)
            {
                Engine.AddAsPopup(winPopup.Scene, true, true);

                // ResultSource is read before awaiting Show, so the popup's value goes to the
                // source current when the popup opened.
                var _resultSource = ResultSource;

                var ret = await winPopup.Show();
                _resultSource.SetResult(new Result(ret));
            }
        }
    }
}
