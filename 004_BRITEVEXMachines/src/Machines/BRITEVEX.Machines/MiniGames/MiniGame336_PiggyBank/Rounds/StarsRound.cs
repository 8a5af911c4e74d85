/*
 * Runs a 24-item pick round: the player picks buttons one at a time, each pick is sent through a
 * processor, and the result is animated as coins, extra picks or a multiplier step. Once picks run
 * out, the items not picked are shown dimmed with their amounts, and the multiplied total flies
 * into the total-win panel. _picksLeft, _multiplier, _selectedIndexes and _bigWinsCount are shared
 * by the pick loop, the animations and restore. Init creates _selection and _selectedIndexes, so
 * WaitForResult and ProcessRestore rely on it having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using XLog;
using Act = NewMinigameEngine.Helpers.Act;

namespace BRITEVEX.Machines.MiniGames.MiniGame336.Rounds
{
    internal class StarsRound : SceneBase
    {
        /// <summary>
        /// Picks added by each picks win, and the same amount per -1 icon when restore rebuilds the
        /// picks counter.
        /// </summary>
        private const int PicksPerBigWin = 3;
        /// <summary>
        /// Starting pick count, also the base of the restore formula for picks left.
        /// </summary>
        private const int InitPicks = 5;
        /// <summary>
        /// Multiplier caption format, so a multiplier of 2 shows as "X2".
        /// </summary>
        private const string MultiplierTextTemplate = "X{0}";

        private int _picksLeft;
        private int _multiplier;

        /// <summary>
        /// Number for the next "multip_picks_N" scene object; it goes up on every PlaceBigWinObject
        /// call, even when that object is not found.
        /// </summary>
        private int _bigWinsCount;

        private Button[] _buttons;
        private Selection _selection;

        private SceneObject _bgSound;

        private SceneObject _pickPopup;
        private SceneObject _totalWinPanel;

        private SceneObject _picksLeftPanel;

        private SceneObject _multiplierPanel;

        private SceneObject _multiplierRenderTarget;

        private SceneObject _picksRenderTarget;

        private SceneObject _itemSound;
        private SceneObject _flyingObj;
        private SceneObject _bigWinMc;

        /// <summary>
        /// Button indexes already picked or restored; these are left out of touch toggling and of
        /// the final reveal.
        /// </summary>
        private List<int> _selectedIndexes;

        protected override string ScenePath
        {
            get { return @"bonus/round/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _bgSound = Scene.ById("bg_music");
            _pickPopup = Scene.ById("pick_star");
            _totalWinPanel = Scene.ById("totalwin_panel");
            _multiplierPanel = Scene.ById("multip_panel");
            _picksLeftPanel = Scene.ById("picks_panel");
            _multiplierRenderTarget = Scene.ById("wizard_stm");
            _picksRenderTarget = Scene.ById("owl_stm");
            _itemSound = Scene.ById("item_sounds");
            _flyingObj = Scene.ById("flying_obj");
            _bigWinMc = Scene.ById("big_win_mc");
            // Buttons item_0 to item_23; their positions match the 0..23 ranges and the res.Icons
            // indexes used below.
            _buttons = Scene.Select<Button>("item_{0}", 24).ToArray();
        }

        protected override void Init()
        {
            _selectedIndexes = new List<int>();

            _selection = new Selection(_buttons);

            _picksLeft = InitPicks;
            _multiplier = 1;

            _multiplierPanel.ChangeText(MultiplierTextTemplate, _multiplier);
            _picksLeftPanel.ChangeText(_picksLeft);
            _totalWinPanel.ChangeText(0);
        }

        private void ToggleActiveButtons(bool isTouchable)
        {
            // Except skips picked buttons so their revealed state is not made touchable again.
            foreach (var idx in Enumerable.Range(0, 24).Except(_selectedIndexes))
            {
                _buttons[idx].IsTouchable = isTouchable;
            }
        }

        /// <summary>
        /// Restarts every particle system under the container so its effect plays again at the
        /// container's new position.
        /// </summary>
        private static void ResetParticles(SceneObject container)
        {
            foreach (var p in container.FindByType<ParticleSceneObject>())
            {
                p.ParticleSystem.Begin();
            }
        }

        public async Task WaitForResult(Processor processor)
        {
            var converter = new PickConverter();
            // Buttons stay untouchable while the intro popup plays, so no pick can start early.
            ToggleActiveButtons(false);

            _bgSound.ToState("low_sound");

            await _pickPopup.ToStateAsync("show");

            SwitchBgSound(true);

            ToggleActiveButtons(true);

            PickDto res = null;
            do
            {
                var result = await _selection.SelectionResult();

                // The counter drops before the result comes back; a picks win adds PicksPerBigWin
                // inside ProcessPick, so the loop test sees the updated value. With 1 left, a
                // picks win gives 0 + 3 = 3 and the loop goes on.
                _picksLeftPanel.ChangeText(--_picksLeft);

                _itemSound.ToState("down");

                // Moves the flying effect onto the chosen button so its explosion and flight start
                // from there.
                _flyingObj.Model.Position = result.SelectedObject.Model.Position;

                ResetParticles(_flyingObj);

                // The converter turns the selection into a PickDto; its WinType, LevelAmount and
                // TotalWin drive this pick, and the last one's Icons and Multiplier drive the
                // reveal and finale.
                res = await processor.Process<PickDto>(result, converter);

                _selectedIndexes.Add(result.SelectedIndex);

                await Scene.WaitAsync(400);

                // Optional overlay for the picked item; it is switched off only if the scene has
                // one.
                var pmc = Scene.FindById<SceneObject>($"pr_item_{result.SelectedIndex}");

                if (pmc != null) pmc.ToState("off");

                await ProcessPick(result.SelectedObject, res.WinType, res.LevelAmount, res.TotalWin, false);

                // Checked after ProcessPick, so a final pick that awards extra picks keeps the
                // selection subscribed.
                if (_picksLeft <= 0)
                    _selection.Unsubscribe();

            } while (_picksLeft > 0);

            // Reveals the rest from the last response's Icons. The call is not awaited, but the
            // dimmed path only sets states and awaits nothing, so each reveal finishes at once.
            foreach (var idx in Enumerable.Range(0, 24).Except(_selectedIndexes))
            {
                var amount = res.Icons[idx];
                var type = PickConverter.GetWinType(amount);

                ProcessPick(_buttons[idx], type, amount, res.TotalWin, true);
            }

            // Flies the multiplier caption to the total panel and shows TotalWin * Multiplier, so
            // 500 at X3 shows 1500, then plays the big-win clip with the music lowered and
            // restores the music.
            await Scene.StartSequenceAsync(
                        _flyingObj.ChangeState("multip_totalwin"),
                        _flyingObj.Text(MultiplierTextTemplate, res.Multiplier),
                        _flyingObj.Move(_totalWinPanel, (int)_flyingObj.FindStateDuration("multip_totalwin"), _multiplierPanel),
                        _totalWinPanel.ChangeState("anim"),
                        _totalWinPanel.Text(res.TotalWin * res.Multiplier),
                        _flyingObj.ChangeState("default"),
                        _bgSound.ChangeState("low_sound"),
                        _bigWinMc.ChangeStateAndWait("anim"),
                        _bgSound.ChangeState("show"),
                        Act.Wait(1000)
                );
        }

        /// <summary>
        /// When dimmed, only the button's look and text are set and no counter changes; otherwise
        /// the full animation runs and a picks or multiplier win updates its counter.
        /// </summary>
        private async Task ProcessPick(SceneObject button, WinType winType, long levelAmount, long totalWin, bool dimmed)
        {
            switch (winType)
            {
                case WinType.Normal:

                    button.ChangeText(levelAmount);

                    if (dimmed)
                    {
                        button.ToState("dim_coins");
                    }
                    else
                    {
                        // Coins start flying halfway through the explosion; the total text is set
                        // once they reach the panel.
                        await Scene.StartSequenceAsync(
                            _itemSound.ChangeState("win_coins"),
                            button.ChangeState("win_coins"),
                            _flyingObj.ChangeState("explosion_coins"),
                            Act.Wait(_flyingObj.FindStateDuration("explosion_coins") * 0.5f),
                            _flyingObj.ChangeState("fly_coins"),
                            _flyingObj.Move(_totalWinPanel, 300),
                            _totalWinPanel.Text(totalWin),
                            _flyingObj.ChangeState("default"),
                            _totalWinPanel.ChangeState("anim"),
                            Act.Wait(_totalWinPanel.FindStateDuration("anim"))
                        );
                    }

                    break;
                case WinType.Picks:

                    // Placed for both live and dimmed picks wins, so each one uses up a
                    // multip_picks object.
                    PlaceBigWinObject(button, WinType.Picks, dimmed);

                    if (dimmed)
                    {
                        button.ToState("dim_picks");
                    }
                    else
                    {
                        // _picksLeft += PicksPerBigWin is evaluated as the sequence is built, so
                        // the counter rises before the animation plays and the caller's loop check
                        // sees it.
                        await Scene.StartSequenceAsync(
                            _picksRenderTarget.ChangeState("anim"),
                            _itemSound.ChangeState("win_picks"),
                            button.ChangeStateAndWait("win_picks"),
                            _flyingObj.ChangeState("fly_picks"),
                            _flyingObj.Move(_picksLeftPanel, 400),
                            _flyingObj.ChangeState("default"),
                            _picksLeftPanel.Text(_picksLeft += PicksPerBigWin),
                            button.ChangeState("empty"),
                            _picksLeftPanel.ChangeState("anim"),
                            Act.Wait(_picksLeftPanel.FindStateDuration("anim")));
                    }

                    break;
                case WinType.Multiplier:

                    PlaceBigWinObject(button, WinType.Multiplier, dimmed);

                    if (dimmed)
                    {
                        button.ToState("dim_multip");
                    }
                    else
                    {
                        // _multiplier += 1 likewise updates the field when the sequence is built;
                        // each multiplier win adds one step.
                        await Scene.StartSequenceAsync(
                            _multiplierRenderTarget.ChangeState("anim"),
                            _itemSound.ChangeState("win_multip"),
                            button.ChangeStateAndWait("win_multip"),
                            _flyingObj.ChangeState("fly_multip"),
                            _flyingObj.Move(_multiplierPanel, 400),
                            _flyingObj.ChangeState("default"),
                            _multiplierPanel.Text(MultiplierTextTemplate, _multiplier += 1),
                            button.ChangeState("empty"),
                            _multiplierPanel.ChangeState("anim"),
                            Act.Wait(_multiplierPanel.FindStateDuration("anim")));
                    }

                    break;
            }
        }

        /// <summary>
        /// Moves the next numbered big-win object onto the button and sets its live or dimmed look;
        /// when the lookup fails it returns quietly, with the counter already advanced.
        /// </summary>
        private void PlaceBigWinObject(SceneObject button, WinType winType, bool dimmed)
        {
            var bigWin = Scene.FindById<SceneObject>($"multip_picks_{_bigWinsCount++}");

            if (bigWin == null)
                return;

            bigWin.Model.Position = button.Model.Position;

            switch (winType)
            {
                case WinType.Picks:
                    bigWin.ToState(dimmed ? "dim_picks" : "win_picks");
                    break;
                case WinType.Multiplier:
                    bigWin.ToState(dimmed ? "dim_multip" : "win_multip");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the board from saved state: Icons[i] is the amount won on button Choices[i], so
        /// Choices needs at least Icons.Length entries.
        /// </summary>
        public void ProcessRestore(RestoreDto dto)
        {
            _multiplierPanel.ChangeText(MultiplierTextTemplate, _multiplier = dto.Multiplier);
            // Picks left is InitPicks minus picks made plus PicksPerBigWin per -1 icon; three
            // icons with one -1 give 5 - 3 + 3 = 5.
            _picksLeftPanel.ChangeText(_picksLeft = InitPicks - dto.Icons.Length + dto.Icons.Count(c => c == -1) * PicksPerBigWin);
            _totalWinPanel.ChangeText(dto.TotalWin);

            // Restored choices are marked as picked so a later WaitForResult leaves them out of
            // toggling and the reveal.
            _selectedIndexes.AddRange(dto.Choices);

            for (var i = 0; i < dto.Icons.Length; i++)
            {
                var amount = dto.Icons[i];
                var type = PickConverter.GetWinType(amount);
                var btnIdx = dto.Choices[i];

                var button = _buttons[btnIdx];

                var pmc = Scene.FindById<SceneObject>($"pr_item_{btnIdx}");

                if (pmc != null) pmc.ToState("off");

                // Only the final states are set, with no animations and no counter changes;
                // counters come from the values set above.
                switch (type)
                {
                    case WinType.Normal:
                        button.ChangeText(amount);
                        button.ToState("win_coins");
                        break;
                    case WinType.Picks:
                        PlaceBigWinObject(button, WinType.Picks, false);
                        button.ToState("win_picks");
                        break;
                    case WinType.Multiplier:
                        PlaceBigWinObject(button, WinType.Multiplier, false);
                        button.ToState("win_multip");
                        break;
                }
            }
        }

        /// <summary>
        /// "show" is the music-on state and "default" the off state.
        /// </summary>
        public void SwitchBgSound(bool isOn)
        {
            _bgSound.ToState(isOn ? "show" : "default");
        }
    }
}
