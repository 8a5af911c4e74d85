/*
 * Runs a minigame built on a single StarsScene. Each preload hook builds a new scene through the
 * engine, and the start or restore hook makes it current and then plays or restores it with the
 * processor.
 */
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Common;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame341.FreeSpinGame.Rounds;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class FreeSpinGameScenario : MiniGameScenarioBase
    {
        public const int DefaultPicks = 3;
        public const int DefaultFreeSpins = 0;

        /// <summary>
        /// Only the preload hooks assign this field, and OnStart and OnRestore dereference it, so
        /// the matching preload must finish before either one runs.
        /// </summary>
        private StarsScene _starsScene;

        public FreeSpinGameScenario(
            Func<IEvteroEngine> getEngineFunc,
            Func<Processor> getProcessorFunc,
            Func<TaskCompletionSource<Result>> getResultSourceFunc,
            Func<Task<bool>> isReplayAvailable) : base(getEngineFunc, getProcessorFunc, getResultSourceFunc, isReplayAvailable, null)
        {

        }

        public override async Task OnStart()
        {
            Engine.SetAsCurrentScene(_starsScene.Scene, true);
            // Play takes false as its second argument, while the restore path calls Restore
            // instead of Play.
            await _starsScene.Play(Processor, false);
        }

        public override async Task OnRestore()
        {
            Engine.SetAsCurrentScene(_starsScene.Scene, true);
            await _starsScene.Restore(Processor);
        }

        public override async Task OnStartPreload()
        {
            _starsScene = await Engine.BuildSceneAsync<StarsScene>(() => new StarsScene());
        }

        public override async Task OnRestorePreload()
        {
            _starsScene = await Engine.BuildSceneAsync<StarsScene>(() => new StarsScene());
        }
    }
}
