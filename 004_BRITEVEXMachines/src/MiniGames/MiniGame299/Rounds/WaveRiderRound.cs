/*
 * Runs a dice-driven bonus round in which each roll moves a surfer along a row of wave score
 * objects, then reports whether the last wave was reached. InitProperties sets the pick count and
 * the current wave, and OnStart or OnRestore prepares the scene. WaitForResult then loops: it
 * waits for a dice press, sends it to the processor, and plays the dice and surfing animations
 * before calling Finish. The loop and the surfing animation both change _picks and _startWave. A
 * result with LevelAmount of zero grants an extra pick, and the background sound changes every
 * DolphinStep waves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame299.Rounds
{
    internal class WaveRiderRound : SceneBase
    {
        /// <summary>
        /// Waves per sound stage: at every seventh wave the stage becomes (wave + 1) / 7, so wave 6
        /// gives stage 1 and wave 13 gives stage 2.
        /// </summary>
        private const int DolphinStep = 7;
        /// <summary>
        /// Rolls left; each press decrements it, and a roll with LevelAmount zero increments it
        /// again.
        /// </summary>
        private int _picks;
        /// <summary>
        /// Index of the wave the surfer stands on; StartSerfingAnimation advances it to each
        /// result's WaveIndex.
        /// </summary>
        private int _startWave;
        private readonly GameSounds _sounds;
        private SelectionItem _dice;
        private SceneObject[] _waveScores;
        private SceneObject _serfer, _man, _rollText, _background, _girl;

        public WaveRiderRound(GameSounds sounds)
        {
            _sounds = sounds;
        }

        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            _dice = new SelectionItem(Scene.ById<AbstractButton>("dice"));
            _serfer = Scene.ById("serfer");
            _man = Scene.ById("men");
            _girl = Scene.ById("girl");
            // Twenty score objects; Finish treats the last index, 19, as the jackpot wave.
            _waveScores = Scene.Select("score_{0}", 20).ToArray();
            _rollText = Scene.ById("roll_txt");
            _background = Scene.ById("grey");
        }

        protected override void Init()
        {
            Scene.AddChild(_sounds.Scene);
        }

        public void InitProperties(int picks, IEnumerable<int> waveValues, int startWave)
        {
            _picks = picks;
            _startWave = startWave;
            _rollText.ChangeText(picks);
            _waveScores.ChangeText(waveValues);
        }

        public async Task OnStart(InitGameDto startDto)
        {
            // Started without awaiting so the dice, arrow and score reveals play alongside it; it
            // is awaited before the background turns on.
            var wavesTask = Scene.ById("waves").ToStateAsync("show");
            _girl.ToState("appear");
            _sounds.StartBonusGamePlay();
            _sounds.SwitchBackgroundSound(0);

            Action act = async () =>
            {
                await _dice.ChangeStateAsync("appear");
                Scene.ById("arrow").ToState("appear");
                _serfer.ToState("start");
            };
            // The lambda runs only until its first await and then returns, so the timed reveal
            // below does not wait for the dice animation.
            act();

            await Scene.WaitAsync(640);

            // Scores appear one at a time 34 ms apart, about 680 ms for all twenty.
            foreach (var t in _waveScores)
            {
                t.ToState("default");
                await Scene.WaitAsync(34);
            }

            await wavesTask;
            _background.ToState("on");
        }

        public async void OnRestore(RestoreDto restoreDto)
        {
            Scene.ById("waves").ToState("restart_main");
            _girl.ToState("cycle");
            _dice.ChangeState("up");
            _waveScores.ToState("default");

            // Marks every wave up to and including the saved index, so index 4 marks waves 0 to 4.
            Enumerable.Range(0, restoreDto.StartWaveIndex + 1).Select(i => _waveScores[i])
                .ToState("restart");
            _sounds.SwitchBackgroundSound((restoreDto.StartWaveIndex + 1) / DolphinStep);
            _man.ToState("move");
            await _serfer.ToStateAsync($"item_{restoreDto.StartWaveIndex}");
            _man.ToState($"static");
        }

        public async Task<bool> WaitForResult(Processor processor)
        {
            var selection = new Selection(new[] {_dice.Item});
            var dtoConverter = new WaveRiderConverter();
            WaveRiderDto waveRiderDto = null;
            while (_picks > 0)
            {
                _dice.ChangeState("up");
                // Suspends until the dice is pressed; the returned result's selected object is
                // re-enabled at the end of the loop body.
                var res = await selection.SelectionResult();
                _sounds.ClickPlay();

                // Runs on any press made while three picks remain, including one reached again
                // through an extra roll.
                if (_picks == 3)
                    _background.ToState("off");

                _picks--;

                var result = (await processor.Process(res, dtoConverter));
                waveRiderDto = result;

                await StartDiceAnimation(waveRiderDto);
                await StartSerfingAnimation(waveRiderDto);

                // Checked after the surfing animation, so a pick granted there keeps the dice
                // usable.
                if (_picks > 0)
                    res.SelectedObject.IsTouchable = true;
            }

            // If no pick was available the loop never runs, Finish gets null and reports no
            // jackpot.
            return await Finish(waveRiderDto);
        }

        private async Task StartSerfingAnimation(WaveRiderDto waveRiderDto)
        {
            _man.ToState("move");
            // When the surfer leaves a stage-boundary wave such as 6 or 13, that score goes back
            // to its restart state.
            if (_startWave > 0 && (_startWave + 1) % DolphinStep == 0)
            {
                _waveScores[_startWave].ToState("restart");
            }

            _startWave++;
            // Intermediate waves are marked passed and the destination is handled after the loop;
            // moving from 3 to 7 passes 4, 5 and 6 and lands on 7.
            while (_startWave < waveRiderDto.WaveIndex)
            {
                await _serfer.ToStateAsync($"item_{_startWave}");
                _sounds.SurfingPlay();
                _waveScores[_startWave].ToState("passed_value");
                SwitchBackgroundSound(_startWave);
                _startWave++;
            }

            await _serfer.ToStateAsync($"item_{_startWave}");
            _man.ToState("static");

            //set score above man
            _waveScores[_startWave].DrawOrder = _serfer.DrawOrder + 3;

            _waveScores[_startWave].ToState("win_value");
            SwitchBackgroundSound(_startWave);

            // A zero amount means another roll: the pick is restored and the roll counter redrawn.
            if (waveRiderDto.LevelAmount == 0)
            {
                _picks++;
                _man.ToState($"flip{string.Format(string.Empty)}");
                _sounds.RollAgainPlay();
                await _girl.ToStateAsync($"feedback{1}");
                _man.ToState("static");
                await Scene.WaitAsync(10);
                _girl.ToState($"feedback{2}");
                _rollText.ChangeText(_picks);
            }
            else
            {
                _sounds.SurfingPlay();
                _sounds.StopSurferPlay();
                _girl.ToState($"feedback{0}");
            }
        }

        private async Task StartDiceAnimation(WaveRiderDto waveRiderDto)
        {
            // Shows the count after the decrement in WaitForResult, so it reflects the rolls left
            // after this one.
            _rollText.ChangeText(_picks);
            _sounds.RollingDicePlay();
            _dice.Item.AllById($"dice_values{string.Empty}")
                .ToState($"value_{waveRiderDto.DiceValue}");
            await _dice.ChangeStateAsync("roll");

            // _picks has already been decremented, so this hides the arrow on a roll made while
            // two picks remain after it.
            if (_picks == 2)
                Scene.ById("arrow").ToState("disappear");
        }

        private async Task<bool> Finish(WaveRiderDto waveRiderDto)
        {
            // The jackpot needs the final result to land exactly on the last wave.
            var isWinJackpot = waveRiderDto != null && waveRiderDto.WaveIndex == _waveScores.Length - 1;
            if (isWinJackpot)
            {
                _sounds.JackpotPlay();
                _man.ToState("flip_win");
                await Scene.WaitAsync(2000);
                Scene.ById("wave_double").ToState("disappear");
                await Scene.ById("final_wave").ToStateAsync("play");
            }
            else
            {
                await _man.ToStateAsync($"flip{3}");
                await Scene.WaitAsync(1000);
            }

            // Reached in both branches, so the round always ends with the background sound
            // stopped.
            _sounds.StopBackgroundSound();
            return isWinJackpot;
        }

        /// <summary>
        /// Switches stage only on boundary waves; wave 20 would give stage 3, but the highest index
        /// used here is 19.
        /// </summary>
        private void SwitchBackgroundSound(int startWave)
        {
            if ((startWave + 1) % DolphinStep == 0)
            {
                _sounds.SwitchBackgroundSound((startWave + 1) / DolphinStep);
            }
        }
    }
}
