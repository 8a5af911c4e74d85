/*
 * Runs a pick-one popup. Initialize wires up the buttons it finds by indexed name. A click locks
 * all of them and sends the picked index through the minigame requestor. The returned multipliers
 * are written onto the matching button texts, the win and lose animations play, and the popup
 * closes with the response. WithParams and WithNames set it up fluently, and WithNames must come
 * before Initialize to replace the default naming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    [MachinesSceneResource("popups/progressbar/multiplayer/scene.object")]
    class ProgressPanelMultiplierPopup : Popup<SpinMiniGameWinResponse>
    {
        protected readonly SceneObject _scene;
        protected readonly List<AbstractButton> _items = new List<AbstractButton>();
        protected readonly List<TextSceneObject[]> _itemsTexts = new List<TextSceneObject[]>();
        protected TextSceneObject _totalWinText;
        protected AbstractButton _pressedButton;
        protected ProgressPopupNameConvention Names { get; private set; }
        private double _coinsPrizePool;
        private ScatterMinigameRequestorComponent _minigameRequestorComponent;

        public ProgressPanelMultiplierPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _scene = rootSceneObject;
        }

        public override void Initialize()
        {
            base.Initialize();

            Names = Names ?? new ProgressPopupNameConvention();

            // Buttons are looked up as index 0, 1, 2 and so on; the first missing name ends the
            // search, so a gap in the numbering hides every later button.
            for (int index = 0; ; index++)
            {
                var btn = _scene.BFSearch<AbstractButton>(Names.Button_Name(index));

                if (btn == null)
                {
                    break;
                }

                // This handler is registered before BtnOnClicked so the clicked button is already
                // recorded when the shared handler reads it.
                btn.Clicked += () => _pressedButton = btn;
                btn.Clicked += BtnOnClicked;

                _items.Add(btn);

                _itemsTexts.Add(btn.FindAllById<TextSceneObject>(Names.Button_Text_Name).ToArray());
            }

            _totalWinText = _scene.BFSearch<TextSceneObject>(Names.Total_Win_Text);
            // Shows the pool stored by WithParams; before that call the field is still 0.
            _totalWinText.Text = _coinsPrizePool.ToCommaSeparatedStringWithFractional();
        }

        private async void BtnOnClicked()
        {
            foreach (var anim in _items)
            {
                anim.IsTouchable = false;
            }

            // The index is the button's position in the found order, since nothing is removed from
            // _items until after this request.
            var response = await _minigameRequestorComponent.DoRequest(_items.IndexOf(_pressedButton));
            if (response != null)
            {
                _coinsPrizePool = response.ProgressivePrizePool;

                // _itemsTexts is never pruned, so feature i still lines up with the button found
                // at index i, revealing every button's multiplier.
                for (var i = 0; i < response.ScatterFeatures.Length; i++)
                {
                    foreach (var txt in _itemsTexts[i])
                    {
                        txt.Text = Names.Button_Text(response.ScatterFeatures[i].ProgressiveMultiplier);
                    }
                }

                // Leaves only the unpicked buttons, which ShowResult sends to the lose state.
                _items.Remove(_pressedButton);
                await ShowResult(response);
            }

            // Also runs when the response is null, closing the popup with null.
            DoClose(response);
        }

        protected virtual async Task ShowResult(SpinMiniGameWinResponse response)
        {
            await ShowWinAnimation(response);

            // One wait covers all unpicked buttons, with its length read from the first of them.
            float duration = _items.First().FindStateDuration(Names.Lose_State);

            foreach (var item in _items)
            {
                item.PostStateMachineEvent(Names.Lose_State);
            }

            await GameTimer.Wait((int) duration);
        }

        protected virtual async Task ShowWinAnimation(SpinMiniGameWinResponse response)
        {
            await _pressedButton.PostStateMachineEventAsync(Names.Win_State);
            await _totalWinText.AnimateDoubleValueAsync(response.ProgressivePrizePool, Names.AnimateWinValue);
            // Sets the final formatted text after the count-up so the display ends on the exact
            // pool value.
            _totalWinText.Text = response.ProgressivePrizePool.ToCommaSeparatedStringWithFractional();
        }

        public ProgressPanelMultiplierPopup WithParams(SpinResponseEx response, ScatterMinigameRequestorComponent minigameRequestorComponent)
        {
            _minigameRequestorComponent = minigameRequestorComponent;
            _coinsPrizePool = response.MinigamePoolSize;
            return this;
        }

        public ProgressPanelMultiplierPopup WithNames(ProgressPopupNameConvention names)
        {
            Names = names;
            return this;
        }
    }
}
