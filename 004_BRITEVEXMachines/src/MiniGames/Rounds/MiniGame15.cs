/*
 * Runs a bonus round where the player opens tombs from a grid of buttons until a fixed number of
 * losing picks is used up. WaitForResult sends each pick to the processor, shows the returned
 * amount with a win or lose animation, and updates the fail counter and running total. It then
 * reveals every unpicked tomb. OnRestore rebuilds the same screen from saved picks and fail count.
 * Both paths share _selectedItems, _attempts and _totalAmount, and both rely on the scene objects
 * found in OnInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame15;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;

namespace MiniGames.Rounds.MiniGame15.Rounds
{
    public class TombsRound : SceneBase
    {
        /// <summary>
        /// Losing picks allowed before the round ends; Init and OnRestore set it to 3.
        /// </summary>
        private int _maxAttempts;
        /// <summary>
        /// Losing picks so far; only a zero or negative amount raises it, and wins never end the
        /// round.
        /// </summary>
        private int _attempts;

        private double _totalAmount;
        private SelectionItem[] _items;

        /// <summary>
        /// Button positions already opened, so they stay untouchable and are skipped in the final
        /// reveal.
        /// </summary>
        private readonly List<int> _selectedItems;

        private SceneObject _soundsGhost;
        private SceneObject _soundsLose;
        private SceneObject _soundsWin;
        private SceneObject _soundsStart;
        private SceneObject _soundsEnd;
        private SceneObject _soundsBg;
        private SceneObject _loseRT;
        private SceneObject _winRT;

        private SceneObject _failsCounter;
        
        private MultilineTextSceneObject _totalWin;

        private readonly Random _rdOpenTombSound;

        public TombsRound()
        {
            _selectedItems = new List<int>();
            _rdOpenTombSound = new Random();
        }

        protected override string ScenePath { get { return "bonus/round0/scene.object"; } }

        protected override void OnInitialize()
        {
            // The array position of each wrapped button is the tomb index used by the saved Icons
            // and by the final reveal.
            _items = Scene.Select<AbstractButton>("item_{0}", 15).Select(b => new SelectionItem(b)).ToArray();

            _soundsGhost = Scene.ById("ghost_sounds");
            _soundsLose = Scene.ById("lose_sound");
            _soundsWin = Scene.ById("win_sound");
            _soundsStart = Scene.ById("start_sound");
            _soundsEnd = Scene.ById("end_sound");
            _soundsBg = Scene.ById("bg_music");

            _loseRT = Scene.ById("ghostRT_states");
            _winRT = Scene.ById("light_states");

            _failsCounter = Scene.ById("fails");
            _totalWin = Scene.ById<MultilineTextSceneObject>("total_win");
        }

        protected override void Init()
        {
            InitProperties(3);
        }

        private void InitProperties(int maxAttempts)
        {
            _maxAttempts = maxAttempts;
            // Reads _totalWin, so it needs OnInitialize to have run first.
            UpdateTotalWintext();
        }

        private void UpdateTotalWintext()
        {
            _totalWin.ChangeText(_totalAmount);
        }

        public async Task OnRestore(RestoreDto dto)
        {
            var tasks = new List<Task>();

            MakeAllItemsUntachable();
            InitProperties(3);
            // Restored indexes are recorded so MakeUnselectedtouchable leaves those tombs closed
            // to input.
            _selectedItems.AddRange(dto.Icons);
            for (int i = 0; i < dto.Icons.Count(); i++)
            {
                var ind = dto.Icons[i];
                var amount = dto.SelectedValues[i];

                _items[ind].Item.ChangeText(amount);
                _items[ind].Item.IsTouchable = false;

                // A positive amount plays the win animation and zero or less plays the lose
                // animation; all of them run together and are awaited as one.
                tasks.Add(amount > 0 ? ProccessWinAnimation(_items[ind]) : ProccessLoseAnimation(_items[ind]));
            }

            await Task.WhenAll(tasks.ToArray())
                .ContinueWith(antecendent =>
                {
                    // Runs only after every animation has finished; for example, saved values 50,
                    // 0, 20 give a total of 70.
                    _totalAmount = dto.SelectedValues.Sum();
                    UpdateTotalWintext();

                    _attempts = dto.FailsCount;
                    // Passing true only changes the state chosen when two fails are restored.
                    RunFailsAnimation(true);
                    MakeUnselectedtouchable();
                });
        }

        private void MakeAllItemsUntachable()
        {
            foreach (var item in _items)
            {
                item.Item.IsTouchable = false;
            }
        }

        private void MakeUnselectedtouchable()
        {
            for (var j = 0; j < _items.Count(); j++)
            {
                if (_selectedItems.Contains(j))
                {
                    continue;
                }

                _items[j].Item.IsTouchable = true;
            }
        }

        private void RunFailsAnimation(bool isRestored = false)
        {
            // Maps the fail count to a counter state: 1 gives fail_0, 2 gives fail_1 (or
            // fail_restore), 3 gives fail_2, and any other count leaves the counter unchanged.
            switch (_attempts)
            {
                case 2: _failsCounter.ToState(isRestored ? "fail_restore" : string.Format("fail_{0}", 1)); break;
                case 1: _failsCounter.ToState(string.Format("fail_{0}", 0)); break;
                case 3: _failsCounter.ToState(string.Format("fail_{0}", 2)); break;
            }
        }

        public async void RunStartPopupSound()
        {
            await _soundsStart.ToStateAsync("play");
        }

        public async Task WaitForResult(Processor processor)
        {
            var selector = new Selection(_items.Select(b => b.Item));
            var tombConverter = new TombConverter();

            TombDto tomb = null;

            while (_attempts < _maxAttempts)
            {
                var choice = await selector.SelectionResult();
                
                tomb = await processor.Process(choice, tombConverter);
                // Maps the chosen object back to its wrapper so animations can run on it.
                var selectedButton = _items.FirstOrDefault(f => f.Item == choice.SelectedObject);

                // The processor's index is recorded rather than the button's array position.
                _selectedItems.Add(tomb.SelectedIndex);
                selectedButton.Item.ChangeText(tomb.LevelAmount);
                _soundsGhost.ToState(string.Format("sound_{0}", GetGhostSoundNumber()));

                if (tomb.LevelAmount > 0)
                {
                    await ProccessWinAnimation(selectedButton);
                }
                else
                {
                    // Increments before the lose animation, so the loop condition already sees the
                    // new fail when this pass ends.
                    Interlocked.Increment(ref _attempts);

                    await ProccessLoseAnimation(selectedButton);
                    RunFailsAnimation();
                }

                // Takes the processor's total instead of summing locally.
                _totalAmount = tomb.TotalAmount;
                UpdateTotalWintext();

                _soundsGhost.ToState("default");
            }

            // Uses the last processor result, whose Icons carry the amounts for every tomb.
            await ProccessFinalAnimation(tomb);

            await Scene.WaitAsync(1500);
            await _soundsBg.ToStateAsync("off");
        }

        private async Task ProccessWinAnimation(SelectionItem item)
        {
            // Switching off before play restarts the sound if it is still running; the overlay
            // below resets the same way.
            _soundsWin.ToState("off");
            _soundsWin.ToState("play");

            _winRT.ToState("default");
            _winRT.ToState("show");

            await item.ChangeStateAsync("win");

            item.ChangeState("win_static");
            _winRT.ToState("default");
        }

        private async Task ProccessLoseAnimation(SelectionItem item)
        {
            _soundsLose.ToState("off");
            _soundsLose.ToState("play");

            _loseRT.ToState("default");
            _loseRT.ToState("show");

            await item.ChangeStateAsync("lose");

            item.ChangeState("lose_static");
            _loseRT.ToState("default");
        }

        private async Task ProccessFinalAnimation(TombDto itemDto)
        {
            if (itemDto.Icons != null && itemDto.Icons.Count() > 0)
            {
                // Each unpicked tomb is revealed in turn, and each reveal is awaited before the
                // next starts.
                for (var i = 0; i < itemDto.Icons.Count(); i++)
                {
                    if (_selectedItems.Contains(i))
                    {
                        continue;
                    }

                    _items[i].Item.ChangeText(itemDto.Icons[i]);
                    await _items[i].Item.ToStateAsync(itemDto.Icons[i] > 0 ? "dimmed_win" : "dimmed_lose");
                }
            }
        }

        private int GetGhostSoundNumber()
        {
            return _rdOpenTombSound.Next(1, 5); // [1,5)
        }
    }
}
