/*
 * Runs a bonus round in which a panda moves along a path of scroll stages until one stage loses or
 * all have been played. Scene objects are looked up once in OnInitialize, which must run before
 * any other method. A round starts with Intro, or with OnRestore when it resumes. WaitForResult
 * then plays each stage from a given index: it moves the panda, waits for the processor's scroll
 * result through WaitForScroll, and updates the total win text. The round ends with either the
 * big-win outro or the lose path marking, and the background sound is reset.
 */
using MinigameStates;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Gaming.Game.MiniGames.Round_1.Models;
using BRITEVEX.Machines.MiniGames.Infra;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds
{
    class PandaRound : SceneBase
    {
        private ScrollRound[] _scrolls;
        private SceneObject[] _pathIcons;
        private SceneObject _gameScene;
        private SceneObject _totalWitText;
        private SceneObject _bigPandaIcon;
        private SceneObject _babyPandaIcon;
        private SceneObject _titles;
        private SceneObject _intro;
        private SceneObject _outro;
        private SceneObject _pathGlow;
        private SceneObject _bgSound;

        protected override string ScenePath => "bonus/round/scene.object";

		protected override void OnInitialize()
		{
            _gameScene = Scene.ById("game");
            _totalWitText = Scene.ById("total_win");
            _bigPandaIcon = Scene.ById("big_panda_icon");
            _babyPandaIcon = Scene.ById("baby_panda_win");
            _titles = Scene.ById("titles");
            _intro = Scene.ById("intro");
            _outro = Scene.ById("outro");
            _pathGlow = Scene.ById("glow");
            _bgSound = Scene.ById("background_sound");
            // Scrolls and path icons are indexed by the same stage number, so WaitForResult needs
            // at least as many path icons as scrolls.
            _scrolls = Scene
                .Select<SceneObject>("scroll_{0}" , 5)
                .Select((so, i) => new ScrollRound(so))
                .ToArray();
            _pathIcons = Scene.Select<SceneObject>("path_icon_{0}", 5).ToArray();
		}

		public async Task Intro()
        {
            _totalWitText.ChangeText(0);
            _bgSound.ToState("play");
            await _intro.ToStateAsync("show");
        }

        /// <summary>
        /// A resumed round skips the intro animation and shows the saved total win straight away.
        /// </summary>
        public void OnRestore(RestoreDto dto)
        {
            _bgSound.ToState("play");
            _totalWitText.ChangeText(dto.TotalWin);
        }

        public async Task PlayBabyPandaWinAnimation()
        {
            await _babyPandaIcon.ToStateAsync("win");
        }

        public void ChangeTitle(int index)
        {
            _titles.ToState($"round_{index}");
        }

        /// <summary>
        /// Returns true only if every stage from scrollIndex to the end wins; if scrollIndex is
        /// already past the last scroll, no stage runs and the big-win ending plays.
        /// </summary>
        public async Task<bool> WaitForResult(int scrollIndex, Processor processor)
        {
            bool isWin = true;
            int i = scrollIndex;
            for (; i < _scrolls.Length && isWin; i++)
            {
                _bigPandaIcon.ToState($"default_{i}");
                _pathIcons[i].ToState("reached");
                _pathIcons.Take(i)
                    .ToState("win");

                // The game scene is shown only on the first stage of this call, which lets a
                // resumed round start partway along the path.
                if (i == scrollIndex) await _gameScene.ToStateAsync("show");
                await _bigPandaIcon.ToStateAsync($"transition_{i}");
                await _pathGlow.ToStateAsync($"glow_{i}");
                _pathIcons.Take(i)
                    .ToState("fade_out");

                var result = await WaitForScroll(_scrolls[i], i, processor);
                _totalWitText.ChangeText(result.TotalWin);
                isWin = result.IsWin;
            }

            if (isWin)
                await PlayBigWinAnimation();
            else
            {
                // The loop's i++ runs before the loss ends it, so a loss on stage 2 leaves i at 3:
                // icon 3 becomes reached, icons 0 to 2 become win, then icon 2 becomes lose.
                PlayLoseAnimation(i);
                await Scene.WaitAsync(3000);
            }
            _bgSound.ToState("default");
            return isWin;
        }

        private void PlayLoseAnimation(int nextPathIndex)
        {
            // At index 0 there is no earlier icon to mark as lost.
            if (nextPathIndex > 0)
            {
                // After a loss on the last stage, the next index equals the array length, so no
                // icon beyond it exists to mark.
                if (nextPathIndex < _pathIcons.Length)
                {
                    _pathIcons[nextPathIndex].ToState("reached");
                }
                _pathIcons.Take(nextPathIndex).ToState("win");
                _pathIcons[nextPathIndex - 1].ToState("lose");
            }
        }

        private async Task<PandaRoundDto> WaitForScroll(ScrollRound scroll, int index, Processor processor)
        {
            await scroll.ScrollsDropDown();
            _titles.ToState($"round_{index}");
            var result = await scroll.WaitForResult(processor);
            await scroll.PlayResultAnimation(result);
            // A win at index 4 or later gets the same wait as a loss here; for a full win,
            // PlayBigWinAnimation plays the baby panda animation instead.
            if (result.IsWin && index < 4)
            {
                await _babyPandaIcon.ToStateAsync("win");
            }
            else
            {
                await Scene.WaitAsync(2500);
            }
            // Closing is not awaited, so the next stage's drop-down can start while the close is
            // still running.
            scroll.ScrollsClose();
            return result;
        }

        private async Task PlayBigWinAnimation()
        {
            await _babyPandaIcon.ToStateAsync("win");
            // Every path icon except the last one is marked as won.
            _pathIcons.Take(_pathIcons.Length - 1).ToState("win");
            await _bigPandaIcon.ToStateAsync($"transition_{5}");
            foreach (var scroll in _scrolls)
            {
                scroll.Hide();
            }
            await _outro.ToStateAsync("show");
        }
    }
}
