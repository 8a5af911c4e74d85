/*
 * Plays one minigame round, either from a fresh start or after a reconnect restore. The preload
 * methods build scenes ahead of time. A fresh start builds only the intro. A restore builds the
 * intro when the previous round must be shown again, and otherwise builds the panel and the chosen
 * round directly. Both paths then go through PrepareRound, which reuses any panel or round already
 * built, and Round, which waits for the round and ends with a finish popup. Each preload method
 * must run before its matching OnStart or OnRestore, because those read the scene fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MinigameEngine.PCL.ProcessingState.Common;
using MinigameEngine.PCL.ProcessingState.ConversionToDTO;
using NewMinigameEngine.Core;
using ReelsEngine.DTO;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame45.Changes;
using BRITEVEX.Machines.MiniGames.MiniGame45.Rounds;
using XLog;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// Keys are intro selections, and each value is a factory, so only the chosen round scene
        /// is ever built. A selection that is not a key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Func<BaseRound>> _roundMap = new Dictionary<int, Func<BaseRound>>()
        {
            {0, () => new DestroyTheFortressRound() },
            {1, () => new SaveTheBridgeRound() },
            {2, () => new DefuseTheBombRound() },
            {3, () => new ProtectTheCityRound() }
        };

        /// <summary>
        /// The finish scenes are not in key order: selection 2, for example, shows the win0 scene.
        /// </summary>
        Dictionary<int, string> _finishPath = new Dictionary<int, string>()
        {
            {0, "bonus/win3/scene.object" },
            {1, "bonus/win2/scene.object" },
            {2, "bonus/win0/scene.object" },
            {3, "bonus/win1/scene.object" }
        };

        private IntroRound _introRound;
        private Panel _panel;
        private BaseRound _round;
        // 闯关
        public override async Task OnStartPreload()
        {
            _introRound = await Engine.BuildSceneAsync(() => new IntroRound());
        }
        // 断线重连
        public override async Task OnRestorePreload()
        {
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            if (dto.ShowPreviousRound)
            {
                _introRound = await Engine.BuildSceneAsync(() => new IntroRound());
            }
            else
            {
                _panel = await Engine.BuildSceneAsync(() => new Panel());
                // Because the panel and round are built here, PrepareRound's null-coalescing skips
                // rebuilding them.
                _round = await Engine.BuildSceneAsync(_roundMap[dto.IntroSelection]);
            }
        }
        // 闯关
        public override async Task OnStart()
        {
            Engine.SetAsCurrentScene(_introRound.Scene, true);

            var result = await _introRound.WaitForResult(Processor);

            // PrepareRound
            await PrepareRound(result.Selection, result.Picks, 0);
            // Round
            await Round(result.Selection);
        }
        // 断线重连
        public override async Task OnRestore()
        {
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            if (dto.ShowPreviousRound)
            {
                Engine.SetAsCurrentScene(_introRound.Scene, true);
                await _introRound.ShowResult(dto.Icons, dto.IntroSelection);
            }
            // The restored total win is cast to int, while a fresh start passes 0. When
            // ShowPreviousRound is set, _round is still null at this point, so PrepareRound builds
            // it before Restore uses it.
            await PrepareRound(dto.IntroSelection, dto.Picks, (int)dto.TotalWin);
            await _round.Restore(dto);
            await Round(dto.IntroSelection);
        }

        private async Task PrepareRound(int selection, int picks, int totalWin)
        {
            _panel = _panel ?? await Engine.BuildSceneAsync(() => new Panel());
            _round = _round ?? await Engine.BuildSceneAsync(_roundMap[selection]);
            _panel.SetRound(_round.Scene, selection);
            _panel.Init(picks, totalWin);

            _round.Init(_panel, picks);

            Engine.SetAsCurrentScene(_panel.Scene, true);
            // This runs after the panel is made current. _introRound is null on a restore that
            // skips the intro.
            _introRound?.Dispose();
        }

        private async Task Round(int selection)
        {
            await _round.WaitForResult(Processor);
            await FinishPopup(_finishPath[selection]);
        }

        private async Task FinishPopup(string path)
        {
            var isReplay = await IsReplayAvailable();
            // On replay, no popup is shown and no result is set on ResultSource.
            if (isReplay)
            {
                _round.Dispose();
                _panel.Dispose();
                return;
            }

            var popup = await Engine.BuildSceneAsync(() => new FinishPopup(path, GetFormula(), GetTotalWin()));
            Engine.AddAsPopup(popup.Scene, true, true, 0.5f);

            var decision = await popup.WaitForResult();
            // The player's popup decision becomes the minigame result.
            ResultSource.SetResult(new NewMinigameEngine.Core.Result(decision));

            popup.Dispose();
            _round.Dispose();
            _panel.Dispose();
        }
    }
}
