/*
 * Runs one pick round of the mini game on a scene chosen by round index. Fifteen item buttons are
 * wrapped as selection items. Each pick goes to a Processor, and the round ends when the fail
 * budget set by SetFailsCount is used up or the processor reports the last pick. A win shows its
 * amount and raises the total. A loss uses up one fail. When the round ends, every item is
 * revealed and the background sound is stopped. OnRestore rebuilds this state from a saved pick
 * history, and only items that were not picked before can still be chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame40.Rounds
{
    internal class GreatestInventorRound : SceneBase
    {
        private const string RoundPathTemplate = "bonus/round{0}/scene.object";
        private const string FailDefaultTemplate = "{0}fails";
        private const string FailStateTemplate = "{0}fails_{1}";
        private const string ItemPrefix = "item";

        /// <summary>
        /// Built once in the constructor from the round index, for example index 2 gives
        /// "bonus/round2/scene.object".
        /// </summary>
        private readonly string _scenePath;

        private int _initFails;
        private int _failsLeft;

        private List<int> _selectedIndexes;
        private Selection _selection;
        private SelectionItem[] _items;
        private SceneObject _fails;
        private SceneObject _failsTxt;
        private SceneObject _totalWin;
        private SceneObject _soundItem;
        private SceneObject _soundBg;

        protected override string ScenePath
        {
            get { return _scenePath; }
        }

        public GreatestInventorRound(int index)
        {
            _scenePath = string.Format(RoundPathTemplate, index);
        }

        /// <summary>
        /// Needs _failsTxt and _fails, so OnInitialize must have run first. It also resets the
        /// fails left to the full budget.
        /// </summary>
        public void SetFailsCount(int count)
        {
            _initFails = count;
            _failsLeft = _initFails;

            _failsTxt.ChangeText(_initFails);
            _fails.ToState(string.Format(FailDefaultTemplate, _initFails));
        }

        protected override void OnInitialize()
        {
            // Looks up 15 AbstractButton nodes named by the "item{0}" pattern. Their order here is
            // the index order used later for result.Icons and for the restore history.
            _items = PatternNodeSelector
                .Select<AbstractButton>(Scene, "item{0}", 15)
                .Select(b => new SelectionItem(b))
                .ToArray();

            _fails = Scene.ById("fails");
            _failsTxt = Scene.ById("fails_txt");
            _totalWin = Scene.ById("totalwin");
            _soundItem = Scene.ById("sound_item");
            _soundBg = Scene.ById("sound_bg");
        }

        protected override void Init()
        {
            _totalWin.ChangeText(0);
            _selectedIndexes = new List<int>();
            // Each Init creates a new pick history and a new Selection over all items.
            _selection = new Selection(_items.Select(i => i.Item));
        }

        public async Task WaitForResult(Processor processor)
        {
            var converter = new PickConverter();
            var killed = false;

            // A win never changes _failsLeft, so only a loss or a last result from the processor
            // ends the loop.
            while (_failsLeft > 0 && !killed)
            {
                var selection = await _selection.SelectionResult();

                var id = selection.SelectedObject.Id.String;
                // The numeric index is taken from the node id by removing "item", for example
                // "item7" becomes 7. int.Parse throws if what is left is not a number.
                selection.SelectedIndex = int.Parse(id.Replace(ItemPrefix, string.Empty));
                _selectedIndexes.Add(selection.SelectedIndex);
                
                var result = await processor.Process(selection, converter);

                killed = result.IsLast;
                
                var item = selection.SelectedObject;
                if (result.IsWin)
                {
                    item.ChangeText(result.LevelAmount);
                    item.ToState("win");

                    // The sound node is moved to default before win or lose, so every pick goes
                    // through a state change.
                    _soundItem.ToState("default");
                    _soundItem.ToState("win");

                    _totalWin.ChangeText(result.TotalWin);
                }
                else
                {
                    _failsLeft--;

                    _fails.ToState(GetFailState());
                    item.ToState("lose");

                    _soundItem.ToState("default");
                    _soundItem.ToState("lose");
                }

                // End of round: further picks are unsubscribed before the reveal waits.
                if (_failsLeft == 0 || killed)
                {
                    _selection.Unsubscribe();

                    await Scene.WaitAsync(1500);

                    foreach (var selectionItem in _items)
                    {
                        // If the processor ends the round while fails remain, every item is dimmed
                        // as lost and Icons is not read.
                        if (killed && _failsLeft > 0)
                        {
                            selectionItem.Item.ToState("dim_lose", "up");
                            continue;
                        }
                        
                        // Finds this item's position in _items and uses it to read the matching
                        // entry in the final result's Icons.
                        var level = result.Icons[Array.IndexOf(_items, _items.First(i => i.Item == selectionItem.Item))];
                        // Values above this small threshold count as a win and show their amount.
                        // Zero or smaller values are dimmed as lost.
                        if (level > 0.00001f)
                        {
                            selectionItem.Item.ChangeText(level);
                            selectionItem.Item.ToState("dim_win", "up");
                        }
                        else
                        {
                            selectionItem.Item.ToState("dim_lose", "up");
                        }
                    }

                    await Scene.WaitAsync(5000);

                    _soundBg.ToState("stop");
                }
            }
        }

        /// <summary>
        /// The suffix counts the losses so far, starting at zero. With 3 fails and 2 left it gives
        /// "3fails_0", and with 0 left it gives "3fails_2".
        /// </summary>
        private string GetFailState()
        {
            return string.Format(FailStateTemplate, _initFails, _initFails - _failsLeft - 1);
        }

        public void OnRestore(RestoreDto dto)
        {
            var history = dto.PickHistory;

            var selections = history.Select(h => h.Selection);
            var length = history.Length;
            // Keeps only the items whose position is not in the saved history, so picked items
            // cannot be selected again.
            var items = _items.Where(i => !selections.Contains(Array.IndexOf(_items, i)))
                .Select(i => i.Item).ToArray();

            SetFailsCount(dto.FailsCount);

            _selectedIndexes = history.Select(h => h.Selection).ToList();

            // Replaces the full budget set by SetFailsCount with the losses already counted in the
            // history, for example 3 fails with one saved loss gives 2.
            _failsLeft = _initFails - history.Count(h => !h.IsWin);
            
            _selection = new Selection(items);

            // The fail indicator is only moved off its default state when at least one loss was
            // restored.
            if (_failsLeft < _initFails)
            {
                _fails.ToState(GetFailState());
            }

            for (var i = 0; i < length; i++)
            {
                var item = history[i];
                var soundItem = _items[item.Selection].Item;
                soundItem.ChangeText(item.LevelAmount);
                soundItem.ToState(item.IsWin ? "win" : "lose");

                // Only the last history entry sets the total win shown.
                if (i == length - 1)
                {
                    _totalWin.ChangeText(item.TotalWin);
                }
            }
        }
    }
}
