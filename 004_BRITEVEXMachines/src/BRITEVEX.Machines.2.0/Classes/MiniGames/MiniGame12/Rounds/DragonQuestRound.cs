/*
 * Runs one pick round over four rows of seven selectable items, one pick per row. OnStart or
 * OnRestore must run after initialization to set the card indexes, the current row and the pick
 * counter; WaitForResult then loops while picks remain. Each pick goes to the processor, and the
 * returned PickDto drives the text updates, the card and item state changes and the sounds. A
 * non-lose pick moves play to the next row, while a lose pick, or a non-lose pick on the last row,
 * ends the loop. IsWin is set only in the second case.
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

namespace BRITEVEX.Machines.MiniGames.MiniGame12.Rounds
{
    internal class DragonQuestRound : SceneBase
    {
        #region Constants and Fields

        /// <summary>
        /// Filled with the round index passed to the constructor, so index 2 gives
        /// "bonus/round2/scene.object".
        /// </summary>
        private const string RoundPathTemplate = "bonus/round{0}/scene.object";

        private const string CardContName = "card_cont";

        /// <summary>
        /// WaitForResult restores the counter to this value after each row it advances past.
        /// </summary>
        private const int PicksPerRound = 1;

        private SceneObject _bgSound;

        private SceneObject _itemSound;

        private SceneObject[] _rows;

        private SceneObject[] _itemRows;

        private List<SelectionItem[]> _itemRowsItems;

        private SceneObject _totalWin;

        /// <summary>
        /// Pairs each item's scene object with its card containers so the pick handlers can find
        /// them by reference; the capacity of 28 is 4 rows times 7 items.
        /// </summary>
        private List<Tuple<SceneObject, SceneObject[]>> _cardContainers;

        private readonly string _scenePath;

        /// <summary>
        /// Picks left; it is not reset after a lose or after a non-lose pick on the last row, so
        /// the loop in WaitForResult stops there.
        /// </summary>
        private int _picks;

        /// <summary>
        /// Zero-based row from 0 to 3, used to index both _itemRowsItems and _cardIndexes.
        /// </summary>
        private int _currentRow;

        /// <summary>
        /// One card index per row, from start or restore data; the card state name is "item_" plus
        /// the current row's entry.
        /// </summary>
        private int[] _cardIndexes;

        private Selection _selection;

        #endregion

        #region Properties

        protected override string ScenePath { get { return _scenePath; } }

        /// <summary>
        /// Set only when a non-lose pick is made on row 3.
        /// </summary>
        public bool IsWin { get; private set; }

        #endregion

        #region Ctor

        public DragonQuestRound(int index)
        {
            _scenePath = string.Format(RoundPathTemplate, index);
        }

        #endregion

        #region Overrides of SceneBase

        protected override void OnInitialize()
        {
            _bgSound = Scene.ById("sound_bg");
            _itemSound = Scene.ById("sound_item");
            _rows = Scene.Select<SceneObject>("row_{0}", 4).ToArray();
            _itemRows = Scene.Select<SceneObject>("items_row_{0}", 4).ToArray();
            _totalWin = Scene.ById("total_win");

            _itemRowsItems = new List<SelectionItem[]>(4);
            for (var i = 0; i < 4; i++)
            {
                var row = _itemRows[i]
                    .Select<AbstractButton>("item_{0}", 7)
                    .Select(b => new SelectionItem(b))
                    .ToArray();

                _itemRowsItems.Add(row);
            }

            // Filled row by row, seven entries per row, in the same order as _itemRowsItems.
            _cardContainers = new List<Tuple<SceneObject, SceneObject[]>>(28);
            foreach (var itemRow in _itemRowsItems)
            {
                foreach (var selectionItem in itemRow)
                {
                    var cards = selectionItem.Item.AllById<SceneObject>(CardContName).ToArray();
                    _cardContainers.Add(new Tuple<SceneObject, SceneObject[]>(selectionItem.Item, cards));
                }
            }
        }

        /// <summary>
        /// While _picks is still zero, as it is before OnStart or OnRestore, the loop returns at
        /// once.
        /// </summary>
        public async Task WaitForResult(Processor processor)
        {
            var pickConverter = new PickConverter();
            while (_picks > 0)
            {
                // Waits on the selection that ActivateCurrentRow built for the current row only.
                var selection = await _selection.SelectionResult();
                var currentRow = _itemRowsItems[_currentRow];
                // Decremented before processing, so only the row-advance branch below can refill
                // it and keep the loop going.
                _picks--;

                var pick = await processor.Process<PickDto>(selection, pickConverter);
                var selectedIndex = pick.Selection;
                // PickTypes is indexed by item position; the selected entry picks the branch, and
                // the other entries are used when dimming.
                var pickType = pick.PickTypes[pick.Selection];

                TextHelpers.ChangeText(_totalWin, pick.TotalWin);
                TextHelpers.ChangeText(currentRow.Select(i => i.Item), pick.Icons);

                switch (pickType)
                {
                    case PickDto.PickType.Win:
                        await ProcessWinPick(pick, selectedIndex, false);
                        break;
                    case PickDto.PickType.BigWin:
                        await ProcessBigWinPick(pick, selectedIndex, false);
                        break;
                    case PickDto.PickType.Lose:
                        await ProcessLosePick(pick, selectedIndex);
                        break;
                }

                // A non-lose pick on row 0 moves to row 1 with one pick and a fresh selection; a
                // non-lose pick on row 3 waits two seconds, stops the background sound and sets
                // IsWin.
                if (pickType != PickDto.PickType.Lose)
                {
                    if (_currentRow < 3)
                    {
                        _currentRow++;

                        _picks = PicksPerRound;
                        ActivateCurrentRow();
                    }
                    else
                    {
                        await Scene.WaitAsync(2000);
                        _bgSound.ToState("stop");
                        IsWin = true;
                    }
                }
                else
                {
                    await Scene.WaitAsync(2000);
                    _bgSound.ToState("stop");
                }
            }
        }

        /// <summary>
        /// In live play the sound and the win animation are awaited before the other six items are
        /// dimmed; on restore the states are switched without waiting.
        /// </summary>
        private async Task ProcessWinPick(PickDto dto, int selectedIndex, bool isRestore)
        {
            var currentRow = _itemRowsItems[_currentRow];

            _cardContainers.First(c => c.Item1 == currentRow[selectedIndex].Item)
                .Item2.ToState("item_" + _cardIndexes[_currentRow]);

            if (!isRestore)
            {
                _itemSound.ToState("default");
                _itemSound.ToState("win");

                await currentRow[selectedIndex].ChangeStateAsync("win");
                // Every index but the chosen one, so selectedIndex 2 gives 0, 1, 3, 4, 5, 6.
                await DimUnselected(dto, Enumerable.Range(0, 7).Except(new[] { selectedIndex }).ToList());
            }
            else
            {
                currentRow[selectedIndex].ChangeState("win");
#pragma warning disable 4014
                DimUnselected(dto, Enumerable.Range(0, 7).Except(new[] { selectedIndex }).ToList());
#pragma warning restore 4014
            }
        }

        private async Task ProcessBigWinPick(PickDto dto, int selectedIndex, bool isRestore)
        {
            var currentRow = _itemRowsItems[_currentRow];

            _cardContainers.First(c => c.Item1 == currentRow[selectedIndex].Item)
                .Item2.ToState("item_" + _cardIndexes[_currentRow]);

            // Each item with a positive icon value also gets the current row's card and the "win"
            // state.
            foreach (var index in Enumerable.Range(0, dto.Icons.Length))
            {
                if (dto.Icons[index] > 0)
                {
                    _cardContainers.First(c => c.Item1 == currentRow[index].Item)
                        .Item2.ToState("item_" + _cardIndexes[_currentRow]);

                    currentRow[index].Item.ToState("win");
                }
            }

            if (!isRestore)
            {
                _itemSound.ToState("default");
                _itemSound.ToState("big_win");

                await currentRow[selectedIndex].ChangeStateAsync("big_win");
            }
            else
                currentRow[selectedIndex].ChangeState("big_win");

            // Dims only items that are neither selected nor positive; with selectedIndex 1 and
            // positive icons at 1 and 4 this gives 0, 2, 3, 5, 6.
            var indexes = Enumerable.Range(0, 7).Except(new[] {selectedIndex}).Except(dto.Icons.Select((v, i) => new
                {
                    Value = v,
                    Index = i
                })
                .Where(v => v.Value > 0)
                .Select(v => v.Index)).ToList();

            if(!isRestore)
                await DimUnselected(dto, indexes);
            else
#pragma warning disable 4014
                DimUnselected(dto, indexes);
#pragma warning restore 4014
        }

        private async Task ProcessLosePick(PickDto dto, int selectedIndex)
        {
            var currentRow = _itemRowsItems[_currentRow];

            // The losing card shows the card index of a randomly chosen row other than the current
            // one.
            var loseIndex = GetLoseCardIndex();
            _cardContainers.First(c => c.Item1 == currentRow[selectedIndex].Item)
                .Item2.ToState("item_" + _cardIndexes[loseIndex]);

            _itemSound.ToState("default");
            _itemSound.ToState("lose");

            await currentRow[selectedIndex].ChangeStateAsync("lose");

            var list = Enumerable.Range(0, 7)
                .Except(new[] { selectedIndex })
                .ToList();

            await DimUnselected(dto, list);
        }

        /// <summary>
        /// Each unselected item shows the card for its own pick type: the current row's card for
        /// Win, or a random other row's card for Lose. Other types leave the card unchanged. The
        /// dim state name uses the enum's numeric value.
        /// </summary>
        private async Task DimUnselected(PickDto dto, IList<int> unselectedIndexes)
        {
            var currentRow = _itemRowsItems[_currentRow];

            foreach (var unselectedIndex in unselectedIndexes)
            {
                var unselectedItem = currentRow[unselectedIndex];
                var index = dto.PickTypes[unselectedIndex];

                string stateName = null;
                switch (index)
                {
                    case PickDto.PickType.Win:
                        stateName = "item_" + _cardIndexes[_currentRow];
                        break;
                    case PickDto.PickType.Lose:
                        stateName = "item_" + _cardIndexes[GetLoseCardIndex()];
                        break;
                }

                if (stateName != null)
                {
                    _cardContainers.First(c => c.Item1 == unselectedItem.Item)
                        .Item2.ToState(stateName);
                }

                // The lists passed in are built with Except and hold no duplicates, so this
                // matches only the final element. Only that last animation is awaited, so the
                // earlier ones start without waiting.
                if (unselectedIndexes.IndexOf(unselectedIndex) == unselectedIndexes.Count - 1)
                    await unselectedItem.ChangeStateAsync("dim_" + (int)index);
                else
                    unselectedItem.ChangeState("dim_" + (int)index);
            }
        }

        /// <summary>
        /// Draws from 0 to 3 until the result differs from _currentRow; with _currentRow 2 the
        /// result is 0, 1 or 3. The seed is taken from the current millisecond.
        /// </summary>
        private int GetLoseCardIndex()
        {
            var random = new Random(DateTime.Now.Millisecond);
            var randomIndex = random.Next(4);
            while (randomIndex == _currentRow)
            {
                randomIndex = random.Next(4);
            }

            return randomIndex;
        }

        /// <summary>
        /// Replaces the selection with one over the current row. Only the current row is switched
        /// to "show" and made touchable; every other row's items become untouchable.
        /// </summary>
        private void ActivateCurrentRow()
        {
            _selection = new Selection(_itemRowsItems[_currentRow].Select(i => i.Item));
            for (var i = 0; i < _itemRowsItems.Count; i++)
            {
                var isCurrentRow = i == _currentRow;
                if (isCurrentRow)
                {
                    _itemRows[i].ToState("show");
                }

                foreach (var selectionItem in _itemRowsItems[i])
                {
                    selectionItem.Item.IsTouchable = isCurrentRow;
                }
            }
        }

        /// <summary>
        /// Resets the pick counter and row, stores the card indexes, and switches each row to its
        /// card state. For distinct values such as {3, 0, 2, 1}, row_0 gets item_3 and row_1 gets
        /// item_0.
        /// </summary>
        private void InitProperties(int[] cardIndexes, long totalWin, int currentRow, bool isRestore)
        {
            var indexesList = cardIndexes.ToList();

            _picks = PicksPerRound;
            _currentRow = currentRow;
            _cardIndexes = cardIndexes;

            TextHelpers.ChangeText(_totalWin, totalWin);
            // On restore the activation happens in OnRestore after history replay, once the final
            // row is known.
            if (!isRestore)
            {
                ActivateCurrentRow();
            }

            foreach (var index in indexesList)
            {
                _rows[indexesList.IndexOf(index)].ToState(string.Format("item_{0}", index));
            }
        }

        public void OnStart(int[] cardIndexes)
        {
            InitProperties(cardIndexes, 0, 0, false);
        }

        /// <summary>
        /// Replays each history entry onto successive rows, starting from row 0. A Lose entry only
        /// updates text and shows the row, but it still advances the row. After n entries, row n is
        /// activated.
        /// </summary>
        public void OnRestore(RestoreDto restoreDto)
        {
            _currentRow = 0;

            var history = restoreDto.History;
            InitProperties(restoreDto.CardIndexes,
                restoreDto.TotalWin,
                0,
                true);

            foreach (var pickDto in history)
            {
                TextHelpers.ChangeText(_itemRowsItems[_currentRow].Select(i => i.Item), pickDto.Icons);
                _itemRows[_currentRow].ToState("show");

                var pickType = pickDto.PickTypes[pickDto.Selection];
                // The entry's sound state is set only for the last history entry.
                var lastPick = pickDto == history.Last();

                switch (pickType)
                {
                    case PickDto.PickType.Win:
                        if (lastPick)
                            _itemSound.ToState("win");
#pragma warning disable 4014
                        // Restore mode only sets states and never awaits dimming, so the returned
                        // task is not awaited.
                        ProcessWinPick(pickDto, pickDto.Selection, true);
#pragma warning restore 4014
                        break;
                    case PickDto.PickType.BigWin:
                        if (lastPick)
                            _itemSound.ToState("big_win");
#pragma warning disable 4014
                        ProcessBigWinPick(pickDto, pickDto.Selection, true);
#pragma warning restore 4014
                        break;
                    default:
                        break;
                }

                // Each history entry occupies one row, in order.
                _currentRow++;
            }

            ActivateCurrentRow();
        }

        #endregion
    }
}
