/*
 * Runs the cockpit panel of a level-based bonus round: it hosts one level scene at a time in
 * per-level placeholders and drives the depth meter, instruction text, indicator and total-win
 * display. OnInitialize resolves the objects and SetLevelScene attaches the first level. Callers
 * then alternate PlayLevel, which plays the current level and returns whether it was won, with
 * GotoNextLevelScene, which animates the move to the next level.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame10.Rounds
{
    internal class NautilusCockpitScene : SceneBase
    {
        private NautilusLevelScene _levelScene;
        private SceneObject[] _levelPlaceholders;
        private SceneObject _transition;
        private SceneObject _transitionSound;
        private SceneObject _deepMeter;
        private SceneObject _indicator;
        private SceneObject _instructionPanel;
        private SceneObject _instructionText;
        private SceneObject _totalWin;
        private SceneObject _bgSound;

        protected override string ScenePath
        {
            get { return "bonus/panel/scene.object"; }
        }

        protected override void OnInitialize()
        {
            // Placeholders are indexed directly by a level scene's Level, so every level number
            // used must fall inside this array.
            _levelPlaceholders = Scene.Select<SceneObject>("level_{0}", 4).ToArray();
            _transition = Scene.ById("level_transition");
            _transitionSound = Scene.ById("transition_sound");
            _deepMeter = Scene.ById("deep_meter");
            _indicator = Scene.ById("indicator");
            _instructionPanel = Scene.ById("instructions");
            _instructionText = Scene.ById("instruction");
            _totalWin = Scene.ById("total_win");
            _bgSound = Scene.ById("bg_sound");
        }

        /// <summary>
        /// Must run before PlayLevel or GotoNextLevelScene, since both read _levelScene, which
        /// stays null until here.
        /// </summary>
        public void SetLevelScene(NautilusLevelScene levelScene, long totalWin)
        {
            _levelScene = levelScene;
            _transition.ToState(string.Format("idle_{0}", _levelScene.Level));
            _deepMeter.ToState(string.Format("idle_{0}", _levelScene.Level));
            _instructionText.ToState(string.Format("level_{0}", _levelScene.Level));
            TotalWin = totalWin;
            _levelPlaceholders[levelScene.Level].AddChild(levelScene.Scene);
        }

        public long TotalWin
        {
            set { _totalWin.ChangeText(value); }
        }

        private void DisableFishParticles()
        {
            // Acts on the outgoing level; if no fishes_particle object is found nothing happens,
            // otherwise the removal is passed to the game's Marshal call.
            var fishParticles = _levelScene.Scene.FindById<SceneObject>("fishes_particle");
            if (fishParticles == null) return;
            var scene = (SceneObject) fishParticles.Parent;
            scene.Game.Marshal(() => scene.RemoveChild(fishParticles));
        }

        public async Task GotoNextLevelScene(NautilusLevelScene nextLevelScene)
        {
            nextLevelScene.SetTouchable(false);
            DisableFishParticles();
            // The next level is attached before the transition and the old one is removed only
            // after all four animations finish, so both show during it; _levelScene is replaced
            // afterwards because the removal needs the old level index.
            _levelPlaceholders[nextLevelScene.Level].AddChild(nextLevelScene.Scene);
            await Task.WhenAll(_indicator.ToStateAsync("green"), _deepMeter.ToStateAsync(string.Format("level_{0}", nextLevelScene.Level)),
                _transition.ToStateAsync(string.Format("level_{0}", nextLevelScene.Level)), _transitionSound.ToStateAsync("transition"));
            _levelPlaceholders[_levelScene.Level].RemoveChild(_levelScene.Scene);

            _levelScene = nextLevelScene;
            // The text is swapped while the panel is hidden, and touch returns only once it is
            // shown again.
            await _instructionPanel.ToStateAsync("hide");
            _instructionText.ToState(string.Format("level_{0}", _levelScene.Level));
            await _instructionPanel.ToStateAsync("show");
            nextLevelScene.SetTouchable(true);
        }

        public async Task<bool> PlayLevel(Processor processor)
        {
            var seekResult = await _levelScene.StartSeek(processor);
            var goal = seekResult;
            // The callback writes each total the level reports into the win display.
            var win = await _levelScene.SeekResult(goal, tw => TotalWin = tw);
            // Red marks a loss here; green is set during level transitions.
            if (_levelScene.Lose)
                await _indicator.ToStateAsync("red");
            return win;
        }

        public void TurnOffBgSound()
        {
            _bgSound.ToState("off");
        }
    }
}
