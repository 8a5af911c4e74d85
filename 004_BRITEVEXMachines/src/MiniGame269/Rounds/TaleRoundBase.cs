/*
 * Runs one selection round. On initialisation it collects the clickable items. WaitForResult then
 * waits for the player's pick and passes it to the processor. The processor's result sets the
 * amounts on the items and chooses the win or lose animation, and its LevelAmount decides whether
 * play continues. Subclasses supply the scene keys, states and sound states. OnInitialize has to
 * run before WaitForResult, and TopPanel has to be set before a winning pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Autofac;

using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Scenes;
using NewMinigameEngine.Selections;

using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    abstract class TaleRoundBase : SceneBase, ITaleRound
    {
        private const int FlyDuration = 2000;

        protected SelectionItem[] Items;

        protected abstract string ItemsPattern { get; }

        protected abstract int ItemsCount { get; }

        protected abstract string WinState { get; }

        protected abstract string LoseState { get; }

        protected abstract FastString WinDimmedState { get; }

        protected abstract FastString LoseDimmedState { get; }

        protected abstract string ItemSoundKey { get; }

        protected abstract string BgSoundKey { get; }

        protected abstract string PlayBgSoundState { get; }

        protected abstract string StopBgSoundState { get; }

        protected abstract string SoundWinState { get; }

        protected abstract string SoundLoseState { get; }
        
        protected virtual int EndRoundDelay => 1000;

        public TopPanel TopPanel { get; set; }

        protected override void OnInitialize()
        {
            // The order of Items is the index space for the SelectedIndex and Icons values
            // returned by the processor.
            Items = NewMinigameEngine.Helpers.PatternNodeSelector.Select<AbstractButton>(Scene, ItemsPattern, ItemsCount)
                                                                 .Select(b => new SelectionItem(b))
                                                                 .ToArray();
        }

        public async Task<TaleGameState> WaitForResult(Processor processor)
        {
            var selection = new Selection(Items.Select(b => b.Item));
            var converter = new TaleConverter();

            var result = await selection.SelectionResult();

            // The selection is detached as soon as a result arrives, so the processor call and the
            // animations run without it.
            selection.Unsubscribe();
            var dto = await processor.Process<TaleDto>(result, converter);

            var selectedIndex = dto.SelectedIndex;

            await StartClickAnimation(selectedIndex);

            var selectedItem = Items[selectedIndex];

            // Items are compared by their Item reference, which yields every other item in Items
            // order.
            var taleNotSelectedItems = Items.Where(f => f.Item != selectedItem.Item).Select(b => b.Item);
            // This lines up with the unselected items because both skip the selected index and
            // keep their order. With Icons [0,5,0] and index 1, items 0 and 2 both get
            // LoseDimmedState. Both sequences are lazy and are only evaluated inside the
            // animation.
            var dimStates = dto.Icons.Where((v, i) => i != selectedIndex).Select(v => v > 0 ? WinDimmedState : LoseDimmedState);

            SetItemsValues(dto.Icons);

            if (dto.LevelAmount > 0)
            {
                await StartWinAnimation(selectedItem, taleNotSelectedItems, dto, dimStates);
            }
            else
            {
                await StartLoseAnimation(selectedItem, taleNotSelectedItems, dto, dimStates);
            }

            await Scene.WaitAsync(EndRoundDelay);
            
            return GetGameState(dto.LevelAmount);
        }

        protected virtual Task StartClickAnimation(int selectedIndex)
        {
            return TaskUtils.CompletedTask;
        }

        private void SetItemsValues(int[] icons)
        {
            // Icons needs at least ItemsCount entries, because each one is read by its index.
            for (var i = 0; i < ItemsCount; i++)
            {
                Items[i].SetAmount(icons[i]);
            }
        }

        protected virtual TaleGameState GetGameState(long amount)
        {
            // An amount of zero or less ends the game, and any positive amount continues it.
            return amount <= 0 ? TaleGameState.End : TaleGameState.Continue;
        }

        protected virtual async Task StartWinAnimation(SelectionItem selectedItem, IEnumerable<SceneObject> notSelectedItems, TaleDto taleDto, IEnumerable<FastString> dimStates)
        {
            // The sound state is switched without awaiting, so the sound starts together with the
            // item's state change.
            StateHelpers.ToState(Scene.ById(ItemSoundKey), SoundWinState);
            
            await selectedItem.ChangeStateAsync(WinState);
            // Unlike the lose path, dimming the other items is not awaited here, so it runs
            // alongside the particle flight.
            notSelectedItems.ToState(dimStates);

            TopPanel.ResetParticles();
            TopPanel.Particles.ToState("anim");

            // The particles are moved using the panel's "frame" node, the selected item and
            // FlyDuration, which is 2000. The call is awaited, so the particles only return to
            // their default state after the move ends.
            await TopPanel.Particles.MoveAsync(TopPanel.Scene.ById("frame"), FlyDuration, selectedItem.Item);
          
            TopPanel.Particles.ToState("default");

            // The total win is shown only after the flight finishes.
            TopPanel.SetTotalWin(taleDto.TotalWin);

            await TopPanel.SetWinTaleIconAsync();
        }

        protected virtual async Task StartLoseAnimation(SelectionItem selectedItem, IEnumerable<SceneObject> notSelectedItems, TaleDto taleDto, IEnumerable<FastString> dimStates)
        {
            StateHelpers.ToState(Scene.ById(ItemSoundKey), SoundLoseState);

            // The lose icon is set before the state changes are awaited.
            TopPanel.SetLoseTaleIcon();

            await selectedItem.ChangeStateAsync(LoseState);
            await notSelectedItems.ToStateAsync(dimStates);
        }

        public void TurnOnBackgroundMusic()
        {
            Scene.ById(BgSoundKey).ToState(PlayBgSoundState);
        }

        public void TurnOffBackgroundMusic()
        {
            Scene.ById(BgSoundKey).ToState(StopBgSoundState);
        }

        /// <summary>
        /// The round's scene is exposed to ITaleRound callers through an explicit interface member.
        /// </summary>
        SceneObject ITaleRound.Scene => base.Scene;
    }
}
