/*
 * Runs the intro pick, where the player taps one item and the server decides the multiplier.
 * WaitForResult waits for a tap, then sends the choice through the processor with
 * MiniGame32Converter. It then reveals the multiplier on the chosen item, dims the other items
 * with their own multipliers, waits two seconds and stops the background sound. OnRestore plays
 * the same reveal for a selection made earlier and does not wait for a tap. The background sound
 * is found in OnInitialize and started in Init, so Init relies on _bgSound already being set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame32.Rounds
{
    internal class IntroRound : SceneBase
    {
        private const int RoundItemsCount = 6;

        private SelectionItem[] _items;
        private Evtero.Scene.SceneObject _bgSound;

        protected override string ScenePath => "bonus/intro/scene.object";

        protected override void OnInitialize()
        {
            // Gathers the buttons that match the item{0} pattern and wraps each one in a
            // SelectionItem; WaitForResult uses these to listen for taps and to find the chosen
            // item.
            _items = NewMinigameEngine.Helpers.PatternNodeSelector
                .Select<AbstractButton>(Scene, "item{0}", 2)
                .Select(btn => new SelectionItem(btn)).ToArray();

            // bg_sound

            _bgSound = Scene.ById("bg_sound");
        }

        protected override void Init()
        {
            TurnOnBackgroundMusic();
        }

        void MakeAllItemsUntachable()
        {
            foreach (var i in _items)
                i.Item.IsTouchable = false;
        }

        public async Task OnRestore(Restore32Dto dto)
        {
            // Taps are turned off first, so the player cannot pick again while a restored choice
            // is shown.
            MakeAllItemsUntachable();

            // UserSelection must be a valid index into _items, or this lookup throws.
            var choice = _items[dto.UserSelection];

            await ProccessWinAnimation(choice.Item, dto);

            ProccessDimAnimation(dto);

            await Evtero.Ext.ActionHelpers.WaitAsync(Scene, 2000);

            TurnOffBackgroundMusic();
        }

        public async Task<MiniGame32Dto> WaitForResult(Processor processor)
        {
           
            var selection = new Selection(_items.Select(info => info.Item));

            var choice = await selection.SelectionResult();

            // The selection stops listening as soon as a choice arrives, so later taps during the
            // animation are not counted.
            selection.Unsubscribe();

            var dto = await processor.Process(choice, new MiniGame32Converter());

            // The tapped object is matched back to its SelectionItem by reference.
            var winItem = _items.FirstOrDefault(f => f.Item == choice.SelectedObject);

            await ProccessWinAnimation(winItem.Item, dto);

            ProccessDimAnimation(dto);

            await Evtero.Ext.ActionHelpers.WaitAsync(Scene, 2000);

            TurnOffBackgroundMusic();

            return dto;
        }

        private async Task ProccessWinAnimation(Evtero.Scene.SceneObject selectedItem, MiniGame32Dto dto)
        {
            var arrows = Scene.ById<Evtero.Scene.SceneObject>("arrows");
            arrows.Visible = false;

            // The multiplier text is set before the win state is entered, so the animation shows
            // the right number.
            var resultWinObj = selectedItem.ById("result_win");
            resultWinObj.ChangeText(dto.Multiplier);

            await selectedItem.ToStateAsync("win");
        }

        private void ProccessDimAnimation(MiniGame32Dto dto)
        {
            // Every index in MultiplierIcons except the player's own is looked up as item{i}, so
            // the scene needs an item node for each of those indexes.
            for (var i = 0; i < dto.MultiplierIcons.Length; i++)
            {
                if (i != dto.UserSelection)
                {
                    var key = $"item{i}";

                    var hoverObj = Scene.ById<Evtero.Scene.SceneObject>(key);
                    var resultDimmObj = hoverObj.ById<Evtero.Scene.SceneObject>("result_dim");

                    resultDimmObj.ChangeText(dto.MultiplierIcons[i]);

                    hoverObj.ToState("dim");
                }
            }
        }

        private void TurnOnBackgroundMusic()
        {
            // Switching to off before on makes the sound go through a full off-to-on change, even
            // if it was left on.
            _bgSound.ToState("off");
            _bgSound.ToState("on");
        }

        private void TurnOffBackgroundMusic()
        {
            _bgSound.ToState("off");
        }
    }
}
