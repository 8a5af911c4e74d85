/*
 * Runs a pick-a-box bonus round over 18 boxes. Each new pick either reveals a point amount that
 * flies to the total-win label, or a character that flies to its person slot and adds picks.
 * WaitForResult drives the loop: it waits for a tap, spends a pick, asks the processor for a
 * BoxDto and plays the matching animation, until picks run out or the result says Finished. Finish
 * then reveals the unpicked boxes. _boxesSelected and _picks are shared by the loop, the restore
 * path and the finish reveals, while an idle person animation runs alongside, controlled by
 * _isActivePersonsAnimation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame321.Providers;
using BRITEVEX.Machines.MiniGames.MiniGame321.Safe;

namespace BRITEVEX.Machines.MiniGames.MiniGame321.Rounds
{
    internal class BoxesRound : SceneBase
    {
        /// <summary>
        /// Durations passed to MoveAsync and Scene.WaitAsync, in the same unit as the values
        /// FindStateDuration returns elsewhere in this class.
        /// </summary>
        private const int FlyDuration = 550;
        private const int ParticlesFlyDuration = 700;
        private const int FinishDelay = 3000;
        private const int RecycleAnimationTimeout = 3000;

        /// <summary>
        /// Indexes of boxes already opened. A tap on one of these is ignored, and the final reveals
        /// skip them.
        /// </summary>
        private readonly List<int> _boxesSelected = new List<int>(18);
        /// <summary>
        /// Four shuffled orders of the person indexes 0..3. The idle animation takes one from the
        /// front and puts it back at the end, cycling through them.
        /// </summary>
        private readonly Queue<int[]> _randomPersonIndexes = new Queue<int[]>();
        /// <summary>
        /// Remaining picks. Each new box costs one, and a character result adds the magnitude of
        /// LevelAmount.
        /// </summary>
        private int _picks;
        private SelectionItem[] _boxes;

        private SceneObject _totalWinTxt;
        private SceneObject _picksTxt;

        private SceneObject _flyCharacter;
        private SceneObject _lucy;
        private SceneObject _flyPicks;
        private SceneObject _centrPlaceholder;
        private SceneObject _picksLight;
        private SceneObject _totalWinLight;

        private SceneObject _particles;
        private ParticleSceneObject _particleObject;
        private int _scoreStateDuratuon;

        private SceneObject _chooseGiftPanel;
        private SceneObject[] _persons;
        private bool _isActivePersonsAnimation;
        private BaseSoundSceneObject _lucyLaugh;
        private BaseSoundSceneObject _flySound;
        private BaseSoundSceneObject _bgSound;
        /// <summary>
        /// Three render-video nodes switched on together during reveals.
        /// </summary>
        private SceneObject[] _boxesRt;
        /// <summary>
        /// One render-target node per box, indexed like _boxes.
        /// </summary>
        private SceneObject[] _boxesRts;

        protected override string ScenePath => "bonus/round/scene.object";

        protected override void OnInitialize()
        {
            // The array position of each box is the index used by SelectionResult,
            // BoxDto.SelectedIndex, Icons and the restore data.
            _boxes = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", 18).Select(b => new SelectionItem(b)).ToArray();
            _boxesRt = PatternNodeSelector.Select<SceneObject>(Scene, "render{0}", 3).Select(r => r.ById("renderVideo")).ToArray();
            _boxesRts = PatternNodeSelector.Select<SceneObject>(Scene, "rt_{0}", 18).ToArray();

            _totalWinTxt = Scene.ById("txt_total_win");
            _totalWinLight = Scene.ById("win_light");
            _picksTxt = Scene.ById("txt_picks");
            _picksLight = Scene.ById("picks_light");

            _flyCharacter = Scene.ById("fly_character");
            _flyPicks = Scene.ById("fly_picks");
            _lucy = Scene.ById("lucy");
            _centrPlaceholder = Scene.ById("centr_placeholder");

            _particles = Scene.ById("fy_particle");
            _particleObject = _particles.FindByType<ParticleSceneObject>().First();

            // Cached once, then used as the flight time for both the picks icon and the particles
            // so they reach the picks label together.
            _scoreStateDuratuon = (int) _flyPicks.FindStateDuration("score");

            _chooseGiftPanel = Scene.ById("choose_gift_txt");

            _persons = Enumerable.Range(0, 4).Select(i => Scene.ById($"person_{i}")).ToArray();

            _lucyLaugh = Scene.ById<BaseSoundSceneObject>("lucy_laugh");
            _flySound = Scene.ById<BaseSoundSceneObject>("fly_sound");
            _bgSound = Scene.ById<BaseSoundSceneObject>("bg_sound");
        }

        protected override void Init()
        {
            // A fresh round starts with 3 picks and a total of zero.
            InitProperties(3, 0L);

            _chooseGiftPanel.ToState("off");

            for (int i = 0; i < 4; i++)
            {
                // Ordering by a new Guid shuffles 0..3, so each queued array is a random
                // permutation.
                _randomPersonIndexes.Enqueue(Enumerable.Range(0, 4).OrderBy(_ => Guid.NewGuid()).ToArray());
            }
        }

        /// <summary>
        /// SelectedIndexes and SelectedValues are parallel arrays. A non-positive value takes the
        /// next entry of CharacterIndexes, so those must be listed in the same order. For example,
        /// values [50, 0, 20] with CharacterIndexes [2] give box two character 2.
        /// </summary>
        public void OnRestore(RestoreDto dto)
        {
            InitProperties(dto.Picks, dto.TotalWin);

            _boxesSelected.AddRange(dto.SelectedIndexes);

            for (int i = 0; i < dto.SelectedIndexes.Length; i++)
            {
                int selectedIndex = dto.SelectedIndexes[i];
                // Opened boxes can no longer be tapped.
                _boxes[selectedIndex].Item.IsTouchable = false;
                if (dto.SelectedValues[i] > 0)
                {
                    _boxes[selectedIndex].SetAmount(dto.SelectedValues[i]);
                    _boxes[selectedIndex].ChangeState("restore_value");
                }
                else
                {
                    int characterIndex = dto.CharacterIndexes.Dequeue();
                    // Putting the person in "static" also makes it eligible for the idle move
                    // animation.
                    _persons[characterIndex].ToState("static");
                    _boxes[selectedIndex].Item.ById("items_box").ToState($"box_item_{characterIndex}");
                    _boxes[selectedIndex].ChangeState("restore_character");
                }
            }
        }

        private void InitProperties(int picks, long points)
        {
            _picks = picks;
            SetPicksText(_picks);
            SetTotalWinText(points);
        }

        public async Task<bool> WaitForResult(Processor processor)
        {
            Selection selection = new Selection(_boxes.Select(b => b.Item));

            var processItemsProvider = new BoxConverter();
            BoxDto dto = null;

            StartPersonsMoveAnimation();

            do
            {
                // Shows the "default1" prompt before any box is opened and "default2" after.
                _chooseGiftPanel.ToState($"default{(_boxesSelected.Any() ? 2 : 1)}");

                SelectionResult result = await selection.SelectionResult();
                if (!_boxesSelected.Contains(result.SelectedIndex))
                {
                    _chooseGiftPanel.ToState("off");

                    // The pick is spent before the processor result is known.
                    SetPicksText(--_picks);

                    dto = await processor.Process(result, processItemsProvider);
                    _boxesSelected.Add(dto.SelectedIndex);

                    // A positive LevelAmount is points. Zero or negative means a character whose
                    // magnitude becomes extra picks. For example, 2 picks, a tap leaves 1, then
                    // LevelAmount -3 gives 4. Because the loop test runs after this addition, a
                    // character on the last pick keeps the round going.
                    if (dto.LevelAmount > 0)
                    {
                        await StartWinPointsAnimation(dto);
                    }
                    else
                    {
                        _picks += (int) Math.Abs(dto.LevelAmount);
                        await StartWinPicksAnimation(dto);
                    }
                }
            } while (_picks > 0 && !dto.Finished);

            // Must run before Finish so the idle loop stops starting new moves during the end
            // animations.
            StopPersonsMoveAnimation();
            await Finish(dto);

            return dto.IsBigWin;
        }

        private void StopPersonsMoveAnimation()
        {
            _isActivePersonsAnimation = false;
        }

        /// <summary>
        /// Fire-and-forget loop. Each cycle waits RecycleAnimationTimeout, then plays "move" on
        /// each person currently in "static", one at a time, in the next shuffled order. Persons
        /// that have not appeared yet are not in "static" and are skipped. The stop flag is checked
        /// per person, but a move already started still completes.
        /// </summary>
        private async void StartPersonsMoveAnimation()
        {
            _isActivePersonsAnimation = true;
            while (_isActivePersonsAnimation)
            {
                // The wait is started before the queue rotation, so the rotation does not lengthen
                // the cycle.
                var waitTask = Scene.WaitAsync(RecycleAnimationTimeout);
                var indexes = _randomPersonIndexes.Dequeue();
                _randomPersonIndexes.Enqueue(indexes);
                await waitTask;
                foreach (var index in indexes)
                {
                    if (!_isActivePersonsAnimation) continue;
                    if (_persons[index].StateMachine.ActiveStates.Any(s => s.Id == "static"))
                    {
                        await _persons[index].ToStateAsync("move");
                        _persons[index].ToState("static");
                    }
                }
            }
        }

        private async Task StartWinPicksAnimation(BoxDto dto)
        {
            _flyCharacter.Move(_boxes[dto.SelectedIndex].Item);
            _flyCharacter.ById("fly_persons").ToState($"box_item_{dto.CharacterIndex}");
            _boxes[dto.SelectedIndex].Item.ById("items_box").ToState($"box_item_{dto.CharacterIndex}");
            _flyCharacter.ToState("show");

            // A character reveal uses all three render nodes, and a value reveal uses two.
            ShowBoxRt(dto.SelectedIndex, 3, "show_character");
            await _boxes[dto.SelectedIndex].ChangeStateAsync("win_character");
            HideBoxRt(3);

            _lucy.ToState($"lucy_{1}");
            // Stopping first restarts the laugh even if it is still playing.
            _lucyLaugh.Stop();
            _lucyLaugh.Play();

            await _flyCharacter.MoveAsync(_persons[dto.CharacterIndex], FlyDuration);
            _flyCharacter.ToState("default");

            await _persons[dto.CharacterIndex].ToStateAsync("appear");
            _persons[dto.CharacterIndex].ToState("static");

            // On a big win, the picks flight is skipped and the method returns once the person has
            // appeared.
            if (dto.IsBigWin) return;

            _particles.Move(_centrPlaceholder);
            _flyPicks.Move(_persons[dto.CharacterIndex]);

            await _flyPicks.ToStateAsync("appear");
            _flyPicks.ToState("centr");

            // The move lasts exactly as long as the "centr" state, so the motion and the state end
            // together.
            await _flyPicks.MoveAsync(_centrPlaceholder, (int) _flyPicks.FindStateDuration("centr"));

            // Reset before showing, so each reveal starts a new particle burst.
            _particleObject.Reset();

            await Scene.WaitAsync(400f);

            _particles.ToState("show");

            _flyPicks.ToState("score");
            _flySound.Stop();
            _flySound.Play();
            _particles.Move(_picksTxt, _scoreStateDuratuon);

            await _flyPicks.MoveAsync(_picksTxt, _scoreStateDuratuon);
            _flyPicks.ToState("default");
            _particles.ToState("default");

            // _picks was already increased in WaitForResult, so this shows the new count with the
            // highlight.
            SetPicksText(_picks, true);
        }

        private async Task StartWinPointsAnimation(BoxDto dto)
        {
            _particles.Move(_boxes[dto.SelectedIndex].Item);
            // The amount is set before the reveal state plays so the box shows it.
            _boxes[dto.SelectedIndex].SetAmount(dto.LevelAmount);

            ShowBoxRt(dto.SelectedIndex, 2, "show_value");
            await _boxes[dto.SelectedIndex].ChangeStateAsync("win_value");
            HideBoxRt(2);

            _particleObject.Reset();
            _particles.ToState("show");

            _flySound.Stop();
            _flySound.Play();
            await _particles.MoveAsync(_totalWinTxt, ParticlesFlyDuration);

            _particles.ToState("default");
            // dto.TotalWin is the running total, not this box's amount.
            SetTotalWinText(dto.TotalWin, true);
        }

        /// <summary>
        /// A selectedIndex of -1 leaves every per-box target alone and only switches on the first
        /// count render nodes. count cannot exceed the three nodes in _boxesRt.
        /// </summary>
        private void ShowBoxRt(int selectedIndex, int count, string state)
        {
            if (selectedIndex >= 0) _boxesRts[selectedIndex].ToState(state);
            for (int i = 0; i < count; i++) _boxesRt[i].ToState("show");
        }

        private void HideBoxRt(int count)
        {
            for (int i = 0; i < count; i++) _boxesRt[i].ToState("default");
        }

        /// <summary>
        /// The big-win sequence is awaited. The normal one only sets states. Both are followed by
        /// the same FinishDelay wait before WaitForResult returns.
        /// </summary>
        private async Task Finish(BoxDto dto)
        {
            if (dto.IsBigWin)
            {
                await StartBigWinFinishAnimation(dto);
            }
            else
            {
                StartFinishAnimation(dto);
            }

            await Scene.WaitAsync(FinishDelay);
        }

        private async Task StartBigWinFinishAnimation(BoxDto dto)
        {
            _lucy.ToState($"lucy_{2}");
            Scene.ById<BaseSoundSceneObject>("lucy_wink").Play();

            Scene.ById("mary_christmas_txt").ToState("show");
            await Scene.WaitAsync(2500);

            var snowFight_0 = Scene.ById<SceneObject>(string.Format("snow_fight_{0}", 0));
            var snowFight_1 = Scene.ById<SceneObject>(string.Format("snow_fight_{0}", 1));
            var prizeAwarded = Scene.ById<SceneObject>("prizes_awarded_txt");

            // Starts the prize text so it ends 100 before the snow fight does. For example, with a
            // snow fight of 3000 and prize text of 1000, the wait is 1900 and the text ends at
            // 2900.
            float duration = snowFight_0.FindStateDuration("show") - prizeAwarded.FindStateDuration("show") - 100;

            // Persons are hidden while the snow fight plays and shown again once it ends.
            foreach (var person in _persons)
            {
                person.Visible = false;
            }


            var task = snowFight_0.ToStateAsync("show");
            snowFight_1.ToState("show");
            await Scene.WaitAsync(duration);
            prizeAwarded.ToState("show");
            await task;

            foreach (var person in _persons)
            {
                person.Visible = true;
            }


            snowFight_0.ToState("default");
            snowFight_1.ToState("default");

            Scene.ById<BaseSoundSceneObject>("gifts_all").Play();
            // Every unpicked box is revealed as a value here, even in positions that
            // StartFinishAnimation would show as characters.
            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (!_boxesSelected.Contains(i))
                {
                    _boxes[i].SetAmount(dto.Icons[i]);
                    _boxes[i].ChangeState("win_value");

                    _boxesRts[i].ToState("show_value");

                }
            }
            // -1 turns on two render nodes without changing any box target.
            ShowBoxRt(-1, 2, string.Empty);

            // Box 0's "win_value" duration serves as the wait for all reveals started above.
            await Scene.WaitAsync(_boxes[0].Item.FindStateDuration("win_value"));

            await Scene.ById("final_snow").ToStateAsync("on");

            SetTotalWinText(dto.TotalWin, true);

        }

        /// <summary>
        /// Dims the unpicked boxes. Positive icons show their amount, and the others take the next
        /// entry of dto.CharacterIndexes in ascending box order.
        /// </summary>
        private void StartFinishAnimation(BoxDto dto)
        {
            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (!_boxesSelected.Contains(i))
                {
                    if (dto.Icons[i] > 0)
                    {
                        _boxes[i].SetAmount(dto.Icons[i]);
                        _boxes[i].ChangeState("dimmed_value");
                    }
                    else
                    {
                        _boxes[i].Item.ById("dimmed_characters").ToState($"box_item_{dto.CharacterIndexes.Dequeue()}");
                        _boxes[i].ChangeState("dimmed_character");
                    }
                }
            }
        }

        private void SetPicksText(int picks, bool withAnimation = false)
        {
            // The highlight only plays when the change comes from an animation, not on
            // initialization or restore.
            if (withAnimation) _picksLight.ToState("show");
            _picksTxt.ChangeText(picks);
        }

        private void SetTotalWinText(long totalWin, bool withAnimation = false)
        {
            if (withAnimation) _totalWinLight.ToState("show");
            _totalWinTxt.ChangeText(totalWin);
        }

        /// <summary>
        /// Background music is left to the caller to start and stop.
        /// </summary>
        public void TurnOnBackgroundMusic()
        {
            _bgSound.Play();
        }

        public void TurnOffBackgroundMusic()
        {
            _bgSound.Stop();
        }
    }
}
