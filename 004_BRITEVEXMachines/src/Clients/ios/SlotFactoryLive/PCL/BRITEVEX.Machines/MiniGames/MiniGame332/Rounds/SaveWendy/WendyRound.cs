/*
 * Runs one pick round of an 18-item mini-game: each tap is sent to a processor, and the returned
 * result drives the pick animation, the Peter and Hook life displays, the total win, and an
 * optional battle animation. The round repeats until the state is no longer Continue, then the
 * unpicked items are revealed. WaitForResult owns the loop and starts two fire-and-forget helpers,
 * the intro popup and a reminder-sound timer. The reminder timer stops through _isEndRound and is
 * rearmed on each pick. OnStart and OnRestore draw the starting life and win display.
 * _selectedItems and the two life counters carry progress between these methods.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    internal class WendyRound : WendyRoundBase
    {
        #region Constants

        /// <summary>
        /// Countdown in milliseconds until the reminder sound plays. PlayPickAgainSound lowers it
        /// by DecreaseTimeStep, so 7000 / 500 gives 14 steps, about 7 seconds without a pick.
        /// </summary>
        protected int _timeToPlayPickSound = PickSoundDelay;

        private const int FlyDuration = 500;
        private const int FinishDelay = 3000;
        private const int HiddenMoveDuration = 10;
        protected const int PickSoundDelay = 7000;
        protected const int DecreaseTimeStep = 500;

        #endregion

        #region Fields

        /// <summary>
        /// Set as soon as a processed pick returns a non-Continue state, which ends the reminder
        /// loop in PlayPickAgainSound.
        /// </summary>
        protected bool _isEndRound;

        /// <summary>
        /// These hold the life counts from the last result and decide which life_N slot gets
        /// animated. Hook has slots 0–2 and Peter has slots 0–5, matching the loop bounds in
        /// OnStart and OnRestore.
        /// </summary>
        private int _currentHookLife = 3;
        private int _currentPeterLife = 3;
        /// <summary>
        /// False while the intro popup is playing. HidePopups acts only in that window.
        /// </summary>
        private bool _popupsShown;

        /// <summary>
        /// Holds item indexes already picked, restored ones included. A repeated pick is skipped
        /// without calling the processor, and Finish dims only the indexes not in this list.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _selectedItems = new System.Collections.Generic.List<int>(18);

        private SelectionItem[] _items;

        private SceneObject _flyPartical;
        private SceneObject _itemAnim;
        private SceneObject _hookLife;
        private SceneObject _peterLife;
        private SceneObject _popup;
        private SceneObject _totalWin;
        private SceneObject _totalWinAnim;
        private SceneObject _peterAndHook;
        private SceneObject[] _itemsTexts;
        private SceneObject _itemClickSound;
        private SceneObject _itemWinSound;
        private SceneObject _pickSound;
        private SceneObject _pixieAnim;
        private SceneObject _bgSound;

        #endregion Fields

        #region Properies

        protected override string ScenePath => @"bonus/wendy/round0/scene.object";

        #endregion Properies


        protected override void OnInitialize()
        {
            // The 18 buttons and 18 text objects share one index space, which is also the index
            // used by the selection result and by WendyDto.SelectedIndex.
            _items = Scene.Select<AbstractButton>("item_{0}", 18).Select(b => new SelectionItem(b)).ToArray();
            _itemsTexts = Scene.Select<SceneObject>("text_{0}", 18).ToArray();
            _itemAnim = Scene.ById("item_anim");
            _pixieAnim = Scene.ById("pixie_anim");
            _peterAndHook = Scene.ById("peter_hook");
            _flyPartical = Scene.ById("fly_partical");
            _peterLife = Scene.ById("peter_life");
            _hookLife = Scene.ById("hook_life");
            _popup = Scene.ById("popup");

            _totalWin = Scene.ById("total_win");
            _totalWinAnim = Scene.ById("total_win_seq");

            _itemClickSound = Scene.ById("item_click_sound");
            _itemWinSound = Scene.ById("item_win_sound");
            _pickSound = Scene.ById("pick_sound");
            _bgSound = Scene.ById("bg_sound");
        }

        protected override void Init()
        {
        }

        public void ResetParticles()
        {
            // Resets the particle system under fly_partical so each flight starts without leftover
            // particles.
            _flyPartical.FindByType<ParticleSceneObject>().First().Reset();
        }

        public override async Task<WendyGameState> WaitForResult(Processor processor)
        {
            // Neither call is awaited (both are async void), so the selection loop starts at once
            // while the popup and reminder run alongside.
            ShowPopups();
            PlayPickAgainSound();

            var selection = new Selection(_items.Select(b => b.Item));
            var converter = new WendyConverter();
            WendyDto dto = null;

            do
            {
                var result = await selection.SelectionResult();
                HidePopups();
                // continue jumps to the loop condition, and since dto is null or Continue there,
                // the loop asks for another tap.
                if (_selectedItems.Contains(result.SelectedIndex))
                    continue;

                // The countdown is rearmed before the request and animation so the reminder cannot
                // fire while a pick is being handled.
                ResetTimeToPlayPickSound();
                dto = await processor.Process(result, converter);
                // Records the index returned by the processor rather than the tapped one.
                _selectedItems.Add(dto.SelectedIndex);

                // Set before the click animation so the reminder loop stops even while the final
                // animation is still playing.
                _isEndRound = dto.State != WendyGameState.Continue;

                // The next tap is requested only after this animation and its battle animation
                // finish.
                await StartClickAnimationAsync(dto);
            } while (dto == null || dto.State == WendyGameState.Continue);

            selection.Unsubscribe();
            await Finish(dto);
            return dto.State;
        }

        public override async void OnStart(long totalWin)
        {
            // With the default of 3 lives, slots life_3 to life_5 are set empty. Hook slots are
            // left as they are.
            for (int i = _currentPeterLife; i < 6; i++)
            {
                _peterLife.ById($"life_{i}").ToState("empty");
            }

            await SetTotalWin(totalWin, false);
            _popup.ToState($"play_{0}");
        }
        
        public override async void OnRestore(WendyRestoreDto restoreDto)
        {
            await SetTotalWin(restoreDto.TotalWin, false);

            // Restored picks are treated as taken: later taps on them are ignored, and Finish does
            // not dim them.
            _selectedItems.AddRange(restoreDto.SelectedIndexes);

            // SelectedIndexes, Icons and SelectedValues are read as parallel arrays with the same
            // position i.
            for (int i = 0; i < restoreDto.SelectedIndexes.Length; i++)
            {
                var targets = _items[restoreDto.SelectedIndexes[i]].Item.AllById($"win_item{string.Empty}");
                targets.ToState($"win_{restoreDto.Icons[i]}");
                _items[restoreDto.SelectedIndexes[i]].ChangeStateAsync(@"win_static");

                // Items whose restored icon is 3 get no value text.
                if (restoreDto.Icons[i] != 3)
                {
                    _itemsTexts[restoreDto.SelectedIndexes[i]].ChangeText(restoreDto.SelectedValues[i]);
                    _itemsTexts[restoreDto.SelectedIndexes[i]].ToState("win_static");
                }
            }

            _currentPeterLife = restoreDto.PeterLifes;
            _currentHookLife = restoreDto.HookLifes;

            for (int i = restoreDto.PeterLifes; i < 6; i++)
            {
                _peterLife.ById($"life_{i}").ToState("empty");
            }

            for (int i = restoreDto.HookLifes; i < 3; i++)
            {
                _hookLife.ById($"life_{i}").ToState("empty");
            }

            // A single remaining life blinks, the same way ChangeHookLife and ChangePeretLife show
            // it during play.
            if (restoreDto.PeterLifes == 1)
            {
                _peterLife.ById($"life_{0}").ToState("blink");
            }

            if (restoreDto.HookLifes == 1)
            {
                _hookLife.ById($"life_{0}").ToState(@"blink");
            }
        }

        private async Task StartClickAnimationAsync(WendyDto dto)
        {
            ResetParticles();
            // A 10 ms move places the effects on the picked item almost instantly.
            _flyPartical.Move(_items[dto.SelectedIndex].Item, HiddenMoveDuration);

            if (dto.WinType == WinTypes.Pixy)
                _pixieAnim.Move(_items[dto.SelectedIndex].Item, HiddenMoveDuration);

            // Awaited so item_anim sits on the item before its win states are set.
            await _itemAnim.MoveAsync(_items[dto.SelectedIndex].Item, HiddenMoveDuration);

            var targets = _itemAnim.AllById($"win_item{string.Empty}");
            targets.ToState($"win_{(int)dto.WinType}");
            _itemClickSound.ToState(@"click");

            targets = _items[dto.SelectedIndex].Item.AllById($"win_item{string.Empty}");
            targets.ToState($"win_{(int)dto.WinType}");

            if (dto.WinType != WinTypes.Pixy)
            {
                _itemsTexts[dto.SelectedIndex].ChangeText(dto.LevelAmount);
                _itemsTexts[dto.SelectedIndex].ToState("win");
            }
            
            _itemAnim.ToState(@"win");
            if (dto.WinType == WinTypes.Pixy)
            {
                _items[dto.SelectedIndex].ChangeState("win");
                await _pixieAnim.ToStateAsync("win");
            }
            else
            {
                await _items[dto.SelectedIndex].ChangeStateAsync(@"win");
            }

            if (dto.WinType == WinTypes.Pixy)
            {
                _popup.ToState($"play_{1}");
                Scene.ById("popup_sound").ToState($"play_{1}");
            }

            _itemWinSound.ToState($@"win_{(int)dto.WinType}");

            _flyPartical.ToState(@"play");
            // Pixy picks fly to Peter's next slot, life_{_currentPeterLife}. That still holds the
            // old count, so with 3 lives the target is life_3, since lives are updated later in
            // StartBattleAnimation. Other picks fly to the total win text.
            await _flyPartical.MoveAsync(dto.WinType == WinTypes.Pixy ? _peterLife.ById($"life_{_currentPeterLife}") : _totalWin, FlyDuration);
            _flyPartical.ToState(@"default");

            // The total-win update starts here and is awaited after the battle animation, so both
            // play together. Pixy picks leave the total unchanged.
            var setTotalWinTask = dto.WinType == WinTypes.Pixy ? TaskUtils.CompletedTask : SetTotalWin(dto.TotalWin);

            await StartBattleAnimation(dto);

            await setTotalWinTask;
        }

        private async Task StartBattleAnimation(WendyDto dto)
        {
            string state = string.Empty;

            ChangeHookLife(dto.HookLifes);
            // Hook's change is fire-and-forget, but Peter's is awaited because gained lives appear
            // one after another.
            await ChangePeretLife(dto.PeterLifes);

            // Any other win type, Pixy included, leaves state empty, so there is no battle
            // animation and no wait. A Continue result plays a swing, and a final one plays the
            // other side's fall.
            switch (dto.WinType)
            {
                case WinTypes.GoldenBrick:
                    state = "cross";
                    break;
                case WinTypes.HookBeat:
                    state = dto.State == WendyGameState.Continue ? "hook_swing" : "peter_fall";
                    break;
                case WinTypes.PeterBeat:
                    state = dto.State == WendyGameState.Continue ? "peter_swing" : "hook_fall";
                    break;
            }

            if (!string.IsNullOrEmpty(state))
            {
                _peterAndHook.ToState(state);
                // Start fireworks
                if (dto.State == WendyGameState.WendyWin)
                {
                    Scene.ById("fireworks").ToState("win");
                }

                // Waits for as long as the chosen state lasts, so the next pick begins only after
                // the battle animation ends.
                await Scene.WaitAsync(_peterAndHook.FindStateDuration(state));
            }
        }

        private async Task Finish(WendyDto dto)
        {
            // Each unpicked index below dto.Icons.Length is revealed with the values the result
            // supplies and is dimmed. The method then holds for FinishDelay (3 s) before
            // WaitForResult returns.
            for (int i = 0; i < dto.Icons.Length; i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    var target = _items[i].Item.AllById($"win_item{string.Empty}");
                    target.ToState($"win_{dto.Values[i]}");
                    _items[i].ChangeState(@"dimmed");

                    _itemsTexts[i].ChangeText(dto.Icons[i]);
                    _itemsTexts[i].ToState(@"dimmed");
                }
            }

            await Scene.WaitAsync(FinishDelay);
        }

        private async Task SetTotalWin(long totalWin, bool withAnim = true)
        {
            // The text always changes at once. The "play" animation is awaited only when withAnim
            // is true, and start and restore pass false.
            _totalWin.ChangeText(totalWin);
            if (withAnim)
                await _totalWinAnim.ToStateAsync($"play");
        }

        public override void TurnOnBackgroundMusic()
        {
            _bgSound.ToState(@"on");
        }
        
        public override void TurnOffBackgroundMusic()
        {
            _bgSound.ToState(@"off");
        }

        private void ChangeHookLife(int life)
        {
            if (_currentHookLife == life)
                return;

            // A loss animates the top filled slot, so 3 → 2 plays "disappear" on life_2.
            if (_currentHookLife > life)
                _hookLife.ById($"life_{_currentHookLife - 1}").ToState("disappear");

            if (life == 1)
                _hookLife.ById($"life_{0}").ToState("blink");

            _currentHookLife = life;
        }

        private async Task ChangePeretLife(int life)
        {
            if (_currentPeterLife == life)
                return;

            if (_currentPeterLife > life)
                _peterLife.ById($"life_{_currentPeterLife - 1}").ToState("disappear");

            // A gain first returns life_0 from blink to default, then plays each new slot in turn
            // with a sound. For example, 2 → 4 animates life_2, then life_3.
            if (_currentPeterLife < life)
            {
                var sound = Scene.ById(@"life_appear");
                _peterLife.ById($"life_{0}").ToState("default");

                for (int i = _currentPeterLife; i < life; i++)
                {
                    sound.ToState("appear");
                    await _peterLife.ById($"life_{i}").ToStateAsync("appear");
                }
            }

            if (life == 1)
                _peterLife.ById($"life_{0}").ToState("blink");

            _currentPeterLife = life;
        }


        private async void ShowPopups()
        {
            // The flag stays false until the intro finishes, so a tap during the intro hides it
            // early.
            _popupsShown = false;
            Scene.ById(@"popup_sound").ToState($"play_{0}");
            await _popup.ToStateAsync($"play_{0}");
            _popupsShown = true;
        }

        private void HidePopups()
        {
            // Once the intro has finished, or has already been hidden, taps do nothing here.
            if (_popupsShown)
                return;

            _popupsShown = true;
            if (_popup.StateMachine != null)
            {
                // Hides only if play_0 is still active, stopping its sound before switching to
                // hide_0.
                if (_popup.StateMachine.ActiveStates.Any(s => s.Id == $"play_{0}"))
                {
                    Scene.ById("popup_sound").ToState($"off");
                    _popup.ToState($"hide_{0}");
                }
            }
        }

        private async void PlayPickAgainSound()
        {
            // Polls every 500 ms. When the countdown reaches 0 or below, it plays the reminder and
            // rearms it to 7000.
            while (!_isEndRound)
            {
                if (_timeToPlayPickSound <= 0)
                {
                    PickAgainPlay();
                    ResetTimeToPlayPickSound();
                }

                await Scene.WaitAsync(DecreaseTimeStep);
                _timeToPlayPickSound -= DecreaseTimeStep;
            }
        }

        private void ResetTimeToPlayPickSound()
        {
            _timeToPlayPickSound = PickSoundDelay;
        }

        private void PickAgainPlay()
        {
            // Before any pick the reminder uses play_0, and after the first pick it uses play_1.
            _pickSound.ToState($"play_{(_selectedItems.Any() ? 1 : 0)}");
        }
    }
}
