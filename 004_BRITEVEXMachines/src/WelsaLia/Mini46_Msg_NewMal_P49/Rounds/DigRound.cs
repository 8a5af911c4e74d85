/*
 * Runs a four-row dig bonus round. The player picks one of seven items on the active row, a
 * processor returns the values hidden under that row's items, and the scene animates the outcome
 * before moving to the next row. The revealed values use one code throughout: -1 is a special win,
 * 0 a loss and any positive number a regular win. WaitForResultAsync drives live play and loops
 * through select, process, animate and advance until a loss or until the fourth row is finished.
 * OnRestore instead replays saved rows and positions the round on the row after the last saved
 * one. Both paths record each row's chosen index before animating, because the gold-line, ring and
 * dimming helpers read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.MiniGame36.DataTransferObject;
using BRITEVEX.Machines.MiniGames.MiniGame36.Services;

namespace BRITEVEX.Machines.MiniGames.MiniGame36.Rounds
{
    /// <summary>
    /// Holds the per-row scene objects keyed by LineType, with each row's sound and gold line, plus
    /// the running round state (current row, total, outcome flag) that both the play path and the
    /// restore path change.
    /// </summary>
    public class DigRound : SceneBase
    {
        private readonly Dictionary<LineType, SceneObject> _lines;
        /// <summary>
        /// Filled only for the first three rows, as OnInitialize skips the fourth.
        /// </summary>
        private readonly Dictionary<LineType, SceneObject> _lineGoldLines;
        /// <summary>
        /// Seven selectable items per row, at indices 0 to 6, in the same order as a revealed
        /// values array.
        /// </summary>
        private readonly Dictionary<LineType, SelectionItem[]> _lineItems;
        private SceneObject _totalWin;
        private SceneObject _digger;
        private readonly Dictionary<LineType, SceneObject> _soundsLevel;
        private SceneObject _soundClick;
        private SceneObject _soundLose;
        private SceneObject _soundWin;
        private SceneObject _soundSpecialWin;
        private SceneObject _timerGoldLine;
        private SceneObject _textBgBlock;
        /// <summary>
        /// Chosen index per row. It must be set before the gold-line, ring and dimming helpers run
        /// for that row, because they look it up here.
        /// </summary>
        private readonly Dictionary<LineType, int> _selectedItems;
        private LineType _currentLevel;
        private long _totalWinScore;
        /// <summary>
        /// Set on a loss or after the fourth row, and ends the play loop.
        /// </summary>
        private bool _gameOver;
        /// <summary>
        /// Outcome from the latest processed response, returned when play ends.
        /// </summary>
        private WinType _winType;

        public DigRound()
        {
            _selectedItems = new Dictionary<LineType, int>();
            _lines = new Dictionary<LineType, SceneObject>();
            _soundsLevel = new Dictionary<LineType, SceneObject>();
            _lineGoldLines = new Dictionary<LineType, SceneObject>();
            _lineItems = new Dictionary<LineType, SelectionItem[]>();
            _currentLevel = LineType.FirstLine;

        }

        protected override string ScenePath => "bonus/round0/scene.object";

        protected override void OnInitialize()
        {

            // Rows 1 to 4 are keyed by casting the loop index to LineType, so the row key, the
            // scene id (for example line_3) and the digger state suffix all share the same number.
            for (var i = 1; i < 5; i++)
            {

                var line = Scene.ById("line_" + i);
                _lines.Add((LineType)(byte)i, line);
                // Collects the buttons item_0 to item_6 under the row and wraps each one for
                // selection.
                _lineItems.Add((LineType)(byte)i, PatternNodeSelector.Select<AbstractButton>(line, "item_{0}", Enumerable.Range(0, 7)).Select(b => new SelectionItem(b)).ToArray());
                _soundsLevel.Add((LineType)(byte)i, Scene.ById("bg_sound_" + i));
                // The fourth row has no gold line.
                if (i < 4)
                {
                    _lineGoldLines.Add((LineType)(byte)i, line.ById("gold_line"));
                }
            }
            _textBgBlock = Scene.ById<SceneObject>("text_block");
            _timerGoldLine = Scene.ById<SceneObject>("timer");
            _soundClick = Scene.ById<SceneObject>("click_sound");
            _soundLose = Scene.ById<SceneObject>("lose_sound");
            _soundWin = Scene.ById<SceneObject>("win_sound");
            _soundSpecialWin = Scene.ById<SceneObject>("special_win_sound");
            _totalWin = Scene.ById<SceneObject>("total_win");
            _digger = Scene.ById<SceneObject>("digger");

        }

        

        protected override void Init()
        {
            // Locks every item and shows the stored total, which is zero on a new instance.
            MakeAllItemsUntachable();
            _totalWin.ChangeText(_totalWinScore);
            _textBgBlock.ToState("text_on");
        }

        public void TurnOnBgMusic()
        {
            _soundsLevel[LineType.FirstLine].ToState("play");
        }

        public void OnFreshStart()
        {
            _soundClick.ToState("play");
            // Uses the constructor's starting level, since no row has been played or restored yet.
            _digger.ToState("digger_" + (int)_currentLevel);
            _lines[LineType.FirstLine].ToState("on");
        }

        private void MakeAllItemsUntachable()
        {
            // Clears touch on every row, so only a row enabled afterwards can take input.
            _lineItems.SelectMany(b => b.Value.Select(v => v)).ForEach(b => b.Item.IsTouchable = false);
        }

        private void MakeLevelItemsTouchable()
        {
            _lineItems[_currentLevel].ForEach(b => b.Item.IsTouchable = true);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the current row becomes touchable only
        /// after every replay task has finished. The last saved row supplies both the displayed
        /// total and the level to resume after.
        /// </summary>
        public async void OnRestore(RestoreDto dto)
        {
            MakeAllItemsUntachable();
            _totalWinScore = dto.RestoredRounds.LastOrDefault().Value.TotalWin;
            UpdateTotalWinScore();
            var maxLevel = dto.RestoredRounds.LastOrDefault().Key;
            // Disposes the background sounds of rows enumerated before the last saved row. The
            // loop stops at that row, leaving its sound and those of later rows in place.
            foreach (var soundLevel in _soundsLevel)
            {
                if (soundLevel.Key == maxLevel)
                {
                    break;
                }

                soundLevel.Value.DisposeIfNotNull();
            }
            // Moves to the row after the last saved one; for example, saved rows 1 and 2 make row
            // 3 current and start its sound.
            SwitchNextLine(maxLevel);

            var tasks = new List<Task>();
            foreach (var round in dto.RestoredRounds)
            {

                // Recorded before the replay task starts, because the gold-line, ring and dimming
                // helpers read it.
                _selectedItems.Add(round.Key, round.Value.SelectedIndex);
                // Each saved row replays concurrently. The sound helpers lock, so overlapping
                // replays cannot interleave their off-then-play pairs.
                tasks.Add(TaskUtils.Run(async () =>
                {
                    ChangeItemsText(round.Value.Icons, round.Key);
                    _lines[round.Key].ToState("off");
                    var selectedItem = _lineItems[round.Key].ElementAt(round.Value.SelectedIndex);
                    selectedItem.ChangeState(round.Value.LevelAmount == -1 ? "win_special" : "win");
                    // A special pick replays its gold line, then the dimmed losses, then the
                    // outward rings of wins. Any other pick just dims the remaining items.
                    if (round.Value.Icons[round.Value.SelectedIndex] == -1)
                    {
                        PlaySpecialWinSound();
                        _lineGoldLines[round.Key].ToState("gold_line_" + round.Value.SelectedIndex);
                        var values = GetSpecialWinLoseItems(round.Value.Icons);
                        foreach (var id in values)
                        {
                            PlayWinSound();
                            _lineItems[round.Key].ElementAt(id).ChangeState(GetSpecialWinItemState(round.Value.Icons[id]));
                            
                        }

                        var items = GetSpecialWinItems(round.Value.Icons, round.Key);
                        
                        for (var i = 0; i < items.Count; i++)
                        {
                            await _timerGoldLine.ToStateAsync("timer_1");
                            _timerGoldLine.ToState("default");
                            var item = items[i];
                            if (item.Any(itemId => round.Value.Icons[itemId] > 0))
                            {
                                PlayWinSound();
                            }

                            foreach (var winItemId in item)
                            {
                                if (round.Value.Icons[winItemId] > 0)
                                {
                                    _lineItems[round.Key].ElementAt(winItemId).ChangeState(GetSpecialWinItemState(round.Value.Icons[winItemId]));
                                }
                            }

                            
                            
                        }

                    }
                    else
                    {
                        PlayWinSound();
                        await MakeUnselectedItemsDimmedAsync(round.Value.Icons, round.Key);
                    }
                    
                }));
            }
            await Task.WhenAll(tasks);
            MakeLevelItemsTouchable();
        }

        /// <summary>
        /// Each pass enables only the current row and awaits one pick. It then locks all items
        /// again so no second pick arrives while the processor runs, and stores the response before
        /// animating. Ends after a loss or after the fourth row, returning the last outcome.
        /// </summary>
        public async Task<WinType> WaitForResultAsync(Processor processor)
        {

            var converter = new DigConverter();
            DigDto dto = null;

            do
            {
                MakeLevelItemsTouchable();
                var selection = new Selection(_lineItems[_currentLevel].Select(b => b.Item));
                var result = await selection.SelectionResult();
                MakeAllItemsUntachable();
                dto = await processor.Process(result, converter);
                var selectedItem = _lineItems[_currentLevel].ElementAt(dto.SelectedIndex);
                _totalWinScore = dto.TotalWin;
                _selectedItems[_currentLevel] = dto.SelectedIndex;
                _winType = dto.Wintype;
                // Writes the revealed values onto the row's items before any animation shows them.
                ChangeItemsText(dto.Icons, _currentLevel);
                PlayClickSound();
                // Branches on the value under the pick: -1 is a special win, 0 a loss and anything
                // else a win.
                switch (dto.Icons[dto.SelectedIndex])
                {
                    case -1:
                        await ProccessSpecialWinAnimationAsync(selectedItem, dto.Icons);
                        break;
                    case 0:
                        await ProccessLoseAnimationAsync(selectedItem, dto.Icons);
                        _gameOver = true;
                        break;
                    default:
                        await ProccessWinAnimationAsync(selectedItem, dto.Icons);
                        break;
                }

                selection.Unsubscribe();
                _lines[_currentLevel].ToState("off");
                if (_currentLevel == LineType.FourthLine)
                {
                    _gameOver = true;
                }

                // Advancing only while play continues keeps SwitchNextLine from stepping past the
                // fourth row, which has no following key.
                if (!_gameOver && _currentLevel != LineType.FourthLine)
                {
                    TurnOffBgSound(_currentLevel);
                    SwitchNextLine(_currentLevel);
                }
            } while (!_gameOver);

            _textBgBlock.ToState("text_off");
            // Stops the sound of the row where play ended, which the loop did not turn off.
            TurnOffBgSound(_currentLevel);

            return _winType;

        }

        /// <summary>
        /// Switching to off before play restarts the sound even when it is still playing from an
        /// earlier trigger.
        /// </summary>
        private void PlayClickSound()
        {
            lock (_soundClick)
            {
                _soundClick.ToState("off");
                _soundClick.ToState("play");
            }
        }

        private void PlayWinSound()
        {
            lock (_soundWin)
            {
                _soundWin.ToState("off");
                _soundWin.ToState("play");
            }
        }

        private void PlayLoseSound()
        {
            lock (_soundLose)
            {
                _soundLose.ToState("off");
                _soundLose.ToState("play");
            }
        }

        private void PlaySpecialWinSound()
        {
            lock (_soundSpecialWin)
            {
                _soundSpecialWin.ToState("off");
                _soundSpecialWin.ToState("play");
            }
        }

        private void SwitchNextLine(LineType currentLevel)
        {
            // Steps the enum by one through its byte value; for example, row 2 becomes row 3 and
            // the digger shows digger_3. The next row must exist as a key.
            _currentLevel = (LineType)((byte)currentLevel + 1);
            _digger.ToState("digger_" + (int)_currentLevel);
            _lines[_currentLevel].ToState("on");
            _soundsLevel[_currentLevel].ToState("play");
        }

        /// <summary>
        /// The sound is disposed after stopping, so it is not played again in this round.
        /// </summary>
        private void TurnOffBgSound(LineType currentLevel)
        {
            _soundsLevel[currentLevel].ToState("off");
            _soundsLevel[currentLevel].DisposeIfNotNull();
        }

        

        /// <summary>
        /// Values are written by index, so the array must not be longer than the row's seven items.
        /// </summary>
        private void ChangeItemsText(int[] values, LineType levelType)
        {
            for (var i = 0; i < values.Count(); i++)
            {
                _lineItems[levelType][i].Item.ChangeText(values[i]);
            }
        }

        /// <summary>
        /// Reveals wins in rings moving outward from the pick, with one timer animation per ring.
        /// It then dims all losing items together and holds for 1.5 seconds. Items in a ring whose
        /// value is -1 keep their state; only positive values switch to win.
        /// </summary>
        private async Task ProccessSpecialWinAnimationAsync(SelectionItem item, int[] values)
        {
            PlaySpecialWinSound();
            item.ChangeState("win_special");
            // The gold-line state is chosen by the pick's index, for example gold_line_2.
            _lineGoldLines[_currentLevel].ToState("gold_line_" + _selectedItems[_currentLevel]);
            UpdateTotalWinScore();
            var items = GetSpecialWinItems(values, _currentLevel);
            for(var i = 0; i < items.Count; i++)
            {
                await _timerGoldLine.ToStateAsync("timer_1");
                _timerGoldLine.ToState("default");
                var specialWinItemIds = items[i];
                if (specialWinItemIds.Any(itemId => values[itemId] > 0))
                {
                    PlayWinSound();
                }

                foreach (var winItemId in specialWinItemIds)
                {
                    if (values[winItemId] > 0)
                    {
                        _lineItems[_currentLevel].ElementAt(winItemId).ChangeState(GetSpecialWinItemState(values[winItemId]));
                    }
                }

                

            }
            var specialWinLoseItems = GetSpecialWinLoseItems(values);
            var tasks = specialWinLoseItems.Select(loseItemId => _lineItems[_currentLevel].ElementAt(loseItemId).ChangeStateAsync(GetSpecialWinItemState(values[loseItemId])));
            await Task.WhenAll( tasks.ToList());
            await Scene.WaitAsync(1500);
        }

        private void UpdateTotalWinScore()
        {
            _totalWin.ChangeText(_totalWinScore);
        }

        /// <summary>
        /// Returns the indices whose value is 0; for example, [5,0,-1,0] gives [1,3].
        /// </summary>
        private int[] GetSpecialWinLoseItems(int[] values)
        {
            var winLoseItems = new List<int>();
            for (var i = 0; i < values.Count(); i++)
            {
                if (values[i] == 0)
                {
                    winLoseItems.Add(i);
                }
            }

            return winLoseItems.ToArray();
        }

        /// <summary>
        /// Builds rings of indices at growing distance from the row's chosen index, with the larger
        /// index first. With seven values and a pick at 2: offset 1 gives [3,1], offset 2 gives
        /// [4,0], offset 3 gives [5], offset 4 gives [6], and offset 5 finds both sides out of
        /// range and ends the loop.
        /// </summary>
        private List<int[]> GetSpecialWinItems(int[] values, LineType leveltype)
        {
            var items = new List<int[]>();
            var nextLine = true;
            var itemid = _selectedItems[leveltype];
            var offset = 0;
            while (nextLine)
            {
                offset++;
                // -1 marks a side that has left the array.
                var plus = itemid + offset < values.Count() ? itemid + offset : -1;
                var minus = itemid - offset >= 0 ? itemid - offset : -1;
                if (plus < 0 && minus < 0)
                {
                    nextLine = false;
                    continue;
                }

                var winItemsToAnim = new List<int>();
                Action<int> tryAddWinItemToAnim = (itemIndex) =>
                {
                    if (itemIndex > -1)
                    {
                        winItemsToAnim.Add(itemIndex);
                    }
                };

                tryAddWinItemToAnim(plus);
                tryAddWinItemToAnim(minus);
                if (winItemsToAnim.Count > 0)
                {
                    items.Add(winItemsToAnim.ToArray());
                }
            }

            return items;

        }

        /// <summary>
        /// The on-screen total updates only after the pick's win animation and a one-second pause.
        /// </summary>
        private async Task ProccessWinAnimationAsync(SelectionItem item, int[] values)
        {
            PlayWinSound();
            await item.ChangeStateAsync("win");
            await Scene.WaitAsync(1000);
            UpdateTotalWinScore();
            await MakeUnselectedItemsDimmedAsync(values, _currentLevel);
            await Scene.WaitAsync(1500);
            
        }

        /// <summary>
        /// Follows the same timing as a win, but the total is not refreshed.
        /// </summary>
        private async Task ProccessLoseAnimationAsync(SelectionItem item, int[] values)
        {
            PlayLoseSound();
            await item.ChangeStateAsync("lose");
            await Scene.WaitAsync(1000);
            await MakeUnselectedItemsDimmedAsync(values, _currentLevel);
            await Scene.WaitAsync(1500);
            
        }

        /// <summary>
        /// Dims every item except the row's chosen one, all at once, using the value revealed under
        /// each item.
        /// </summary>
        private async Task MakeUnselectedItemsDimmedAsync(int[] values, LineType levelType)
        {
            var tasks = new List<Task>();
            for (var i = 0; i < values.Count(); i++)
            {
                if (_selectedItems[levelType] != i)
                {
                    tasks.Add(_lineItems[levelType].ElementAt(i).ChangeStateAsync(GetDimmedState(values[i])));
                }
            }

            await Task.WhenAll(tasks);
            
        }

        /// <summary>
        /// Dimmed look of the other items after a pick that did not start the ring reveal.
        /// </summary>
        private string GetDimmedState(int value)
        {
            switch (value)
            {
                case -1:
                    return "dimmed_win_special";
                case 0:
                    return "dimmed_lose";
                default:
                    return "dimmed_win";
            }
        }
        /// <summary>
        /// Used during special-win reveals: losses dim, while positive values light up as wins
        /// instead of being dimmed.
        /// </summary>
        private string GetSpecialWinItemState(int value)
        {
            switch (value)
            {
                case -1:
                    return "win_special";
                case 0:
                    return "dimmed_lose";
                default:
                    return "win";
            }
        }
    }
}
