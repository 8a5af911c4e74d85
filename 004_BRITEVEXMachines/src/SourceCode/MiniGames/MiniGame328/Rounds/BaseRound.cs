/*
 * Runs one pick round of a mini-game scene: the player picks among ItemsCount buttons a set number
 * of times, each pick is sent to a processor that returns a BigCityDto, and each result is
 * animated toward the panel. Prepare must run before WaitForResult, because it sets the pick
 * count, the panel and the init DTO. OnInitialize builds the item array that Restore,
 * ShowAnimation and ShowUnselectedItems index. _isWinRound is shared state: Restore, ShowAnimation
 * and the final result all read or write it.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    
    using Infra;

    using Evtero;
    using Evtero.Common;
    using Evtero.Ext;
    using Evtero.General;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;
    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    using NewMinigameEngine.Selections;

    internal abstract class BaseRound : SceneBase
    {
        #region Protected members

        protected int _picks;
        protected Panel _panel;
        protected bool _isWinRound;
        protected Selection _selection;
        protected AbstractButton[] _items;
        
        protected SceneObject _bgSong;
        protected SceneObject _itemSound;
        /// <summary>
        /// Kept so that Restore, here and in subclasses, can check whether the round is being
        /// restored.
        /// </summary>
        protected BigCityDto _initDto;

        protected abstract int ItemsCount { get; }
        
        #endregion

        #region virtual mtehods

        public virtual void Prepare(BigCityDto initDto, Panel panel)
        {
            _picks = initDto.Picks;
            _panel = panel;
            _initDto = initDto;
        }

        public virtual void Restore()
        {
            // Only a restore DTO whose user already picked in this round is replayed.
            // UserSelections and Icons are read as parallel lists, so the i-th icon belongs to the
            // i-th picked position.
            if (_initDto is RestoreBigCityDto restore && restore.IsUserSelectedInRound && restore.UserSelections != null)
            {
                for (int i = 0; i < restore.UserSelections.Count; i++)
                {
                    var itemPos = restore.UserSelections[i];
                    _items[itemPos].ChangeText(restore.Icons[i]);
                    _items[itemPos].ToState("static");
                    _items[itemPos].IsTouchable = false;
                }
                
                // A non-negative WinPosition marks the restored round as already won.
                _isWinRound = restore.WinPosition >= 0;
            }
        }

        protected virtual void ItemAnimation(bool isWin, SceneObject selectedItem, long levelAmount)
        {
            // Going through default before click means the state changes on every pick, even if it
            // was left at click.
            _itemSound.ToState("default");
            _itemSound.ToState("click");
        }
        
        #endregion

        protected BaseRound() { }

        protected override void OnInitialize()
        {
            _items = Scene.Select<AbstractButton>("item{0}", ItemsCount).ToArray();
            _selection = new Selection(_items);
            // Selection events only enable the panel message; the picks themselves are awaited
            // through SelectionResult in WaitForResult.
            _selection.OnSelect += OnSelect;

            _bgSong = Scene.BFSearch<SceneObject>("sound_bg");
            _itemSound = Scene.BFSearch<SceneObject>("sound_click");
        }

        protected virtual void OnSelect(SelectionResult selectionResult)
        {
            _panel.EnableShowMessage(true);
        }

        public virtual async Task<BigCityDto> WaitForResult(Processor processor)
        {
            _bgSong.ToState("start");

            BigCityDto result = null;
            var animationTasks = new List<Task>();

            // Post-decrement: with 3 picks the body runs three times and PicksUpdate receives 2,
            // then 1, then 0.
            while (_picks-- > 0)
            {
                var context = await _selection.SelectionResult();
                _panel.PicksUpdate(_picks);
                result = await processor.Process(context, new BigCityConverter());
            
                // The animation is not awaited here, so the next pick can start while earlier ones
                // still play; all of them are collected and awaited after the loop.
                var animationTask = ShowAnimation(result, context);
                animationTasks.Add(animationTask);
            }

            _selection.Unsubscribe();
            _panel.EnableShowMessage(false);
            // All animations must finish before WinRound is set, because ShowAnimation sets
            // _isWinRound only after its panel animation ends.
            await Task.WhenAll(animationTasks);

            // The total win comes from the last processed result.
            _panel.TotalWinUpdate(result.TotalWin);
            ShowUnselectedItems(result);
            await Scene.WaitAsync(3000);
            result.WinRound = _isWinRound;
            
            return result;
        }

        protected virtual void ShowUnselectedItems(BigCityDto dto)
        {
            _items.ChangeText(dto.Icons);
            // Every item shows its icon; the item at WinPosition gets win_dim and all others get
            // lose_dim.
            for (int i = 0; i < _items.Length; i++)
                _items[i].ToState(i == dto.WinPosition ? "win_dim" : "lose_dim", "up");
        }

        public void Stop()
        {
            _bgSong.ToState("default");
        }

        protected async Task ShowAnimation(BigCityDto dto, SelectionResult choice)
        {
            SceneObject selectedItem = null;
            Vector2D endPosition;
            var isWin = dto.UserSelection == dto.WinPosition;
            // A dynamic item result carries its own position and leaves selectedItem null;
            // otherwise the target is the chosen button's win_holder.
            if (choice is SelectionDynamicItemResult dynamicItem)
            {
                endPosition = dynamicItem.ItemPosition;
            }
            else
            {
                selectedItem = _items[dto.UserSelection];
                var holder = selectedItem.ById("win_holder");
                var parent = holder.SceneParent;

                endPosition = holder.Model.Position;

                // Adds each ancestor's position until the panel's scene is reached, which gives
                // the holder position in that scene's space. For example, a holder at (10,5) under
                // a parent at (100,0) that sits directly in the panel scene ends at (110,5).
                while (!parent.Equals(_panel.Scene))
                {
                    endPosition += parent.Model.Position;
                    parent = parent.SceneParent;
                }
            }
            
            ItemAnimation(isWin, selectedItem, dto.LevelAmount);

            await _panel.Animation(endPosition, selectedItem, dto.LevelAmount, isWin, true);
            _panel.TotalWinUpdate(dto.TotalWin);
            // The flag is only ever set, never cleared, so one winning pick marks the whole round
            // as won.
            if (isWin) _isWinRound = true;
        }
        
        public override void Dispose()
        {
            // _selection is assigned only in OnInitialize, so it can still be null here.
            if (_selection != null)
                _selection.OnSelect -= OnSelect;
                
            base.Dispose();
        }
    }
}
