/*
 * Runs a pick round over fifteen buttons, item_0 to item_14, each wrapped as an ExhibitItem. Start
 * or OnRestore set the picks left and the counters; WaitForResult then loops, passing each pick to
 * the processor and showing the returned amount and total until picks run out, then dims the
 * unpicked items. The _selectedItems list links these steps: restore keeps listed items
 * untouchable and the dim skips them.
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
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame17.Rounds
{
    public class AuctionRound : BaseRound
    {

        private ExhibitItem[] _items;
        private MultilineTextSceneObject _totalWinText;
        private MultilineTextSceneObject _totalAttemptsText;
        private SceneObject _soundbg;
        private SceneObject _soundClick;
        private SceneObject _soundWin;
        private SceneObject _postDimTimer;
        /// <summary>
        /// Indices already picked, filled by both OnRestore and WaitForResult.
        /// </summary>
        private readonly List<int> _selectedItems;
        private int _totalAttempts;

        public AuctionRound(string path) : base(path)
        {
            _selectedItems = new List<int>();
        }

        protected override void OnInitialize()
        {
            _items = PatternNodeSelector.Select<AbstractButton>(Scene, "item_{0}", Enumerable.Range(0, 15))
                .Select(b => new ExhibitItem(b)).ToArray();
            _totalWinText = Scene.ById<MultilineTextSceneObject>("txt_totalWin");
            _totalAttemptsText = Scene.ById<MultilineTextSceneObject>("txt_picksLeft");
            _soundbg = Scene.ById<SceneObject>("sound_bg");
            _soundClick = Scene.ById<SceneObject>("sound_click");
            _soundWin = Scene.ById<SceneObject>("sound_win");
            _postDimTimer = Scene.ById<SceneObject>("post_dim_timer");
        }

        public override async Task OnRestore(DtoBase dto)
        {
            // Any other DTO type is ignored, leaving the round untouched.
            var result = dto as RestoreDto;
            if (result != null)
            {
                PlaySound(_soundbg);
                UpdateTotalWinText(0);
                foreach (var item in _items)
                {
                    // Touch is switched off for every item while the saved state is replayed, and
                    // switched back on at the end only for items not already picked.
                    item.Item.IsTouchable = false;
                }
                _totalAttempts = result.TotalAttempts;
                UpdateTotalAttemptsText();
                _selectedItems.AddRange(result.Icons);
                // Icons and Values are parallel: Icons[i] is the item index and Values[i] its
                // amount, so Icons {3, 7} with Values {50, 20} puts 50 on item 3 and 20 on item 7.
                for (var i = 0; i < result.Icons.Count(); i++)
                {
                    _items[result.Icons[i]].SetAmount(result.Values[i]);
                }
                if (result.Icons.Any())
                {
                    PlaySound(_soundWin);
                }
                await Task.WhenAll(result.Icons.Select(i => _items[i].PlayWinAnimation()));
                UpdateTotalWinText(result.TotalWin);
                for (var i = 0; i < _items.Length; i++)
                {
                    if (!_selectedItems.Contains(i))
                    {
                        _items[i].Item.IsTouchable = true;
                    }
                }
            }
        }

        public override void Start(object parameters = null)
        {
            PlaySound(_soundbg);
            if (parameters != null)
            {
                // The parameter must be a boxed int; when it is null, the count already held (zero
                // initially, or the restored value) is kept.
                _totalAttempts = (int)parameters;
            }
            UpdateTotalAttemptsText();
            UpdateTotalWinText(0);
        }

        private void UpdateTotalWinText(long totalWin)
        {
            _totalWinText.ChangeText(totalWin);
        }

        private void UpdateTotalAttemptsText()
        {
            _totalAttemptsText.ChangeText(_totalAttempts);
        }

        public override async Task<object> WaitForResult(Processor processor)
        {
            var buttonSelect = new Selection(_items.Select(b=>b.Item));
            var converter = new AuctionConverter();
            AuctionDto dto = null;
            // Each pass consumes one pick, so a count of 3 gives exactly three selections before
            // the loop ends.
            while (_totalAttempts > 0)
            {
                var result = await buttonSelect.SelectionResult();
                PlaySound(_soundClick);
                // The returned DTO carries the chosen index, its amount, the running total and the
                // Icons list that is used after the loop.
                dto = await processor.Process<AuctionDto>(result, converter);
                
                _selectedItems.Add(dto.SelectedIndex);
                _items[dto.SelectedIndex].SetAmount(dto.LevelAmount);
                PlaySound(_soundWin);
                await _items[dto.SelectedIndex].PlayWinAnimation();
                UpdateTotalWinText(dto.TotalWin);
                _totalAttempts--;
                UpdateTotalAttemptsText();
            }
            buttonSelect.Unsubscribe();
            // The last DTO's Icons are written onto items by position, item i getting Icons[i],
            // whichever items were picked.
            SetItemsText(dto.Icons);

            await PlayDimAnimation();
            await _postDimTimer.ToStateAsync("timer");
            _soundbg.ToState("off");
            _soundbg.DisposeIfNotNull();
            return true;
        }

        private async Task PlayDimAnimation()
        {
            var itemsToDisable = _items
                .Select((x, i) => new { x, i })
                .Where(b => !_selectedItems.Contains(b.i))
                .Select(b => b.x);

            foreach (var exhibitItem in itemsToDisable)
            {
                await exhibitItem.PlayDimAnimation();
            }
        }

        private void SetItemsText(IReadOnlyList<int> values)
        {
            for (int i = 0; i < values.Count(); i++)
                _items[i].SetAmount(values[i]);
        }

        public void PlaySound(SceneObject sound)
        {
            // Forcing the off state first makes the sound restart from play even if it was already
            // in that state.
            sound.ToState("off");
            sound.ToState("play");
        }
    }
}
