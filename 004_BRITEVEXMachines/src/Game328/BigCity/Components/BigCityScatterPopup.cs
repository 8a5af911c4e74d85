/*
 * The game's scatter pick popup: a click locks every button, sends the pressed button's position
 * to the minigame requestor, plays the pressed and unpressed button states, then stores the
 * service result and finishes. The per-click and finish hooks of the base popup do nothing here.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Widgets;
using SYDENOR.Common.Statistics;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Services;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Tutorials;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.TopBar;
using Evtero.Ext;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    class BigCityScatterPopup : ScatterMinigamePopup
    {
        public BigCityScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        protected override async void ButtonClicked()
        {
            // Locking all buttons first stops a second pick while the request and the state
            // animations are still running.
            foreach (var button in Buttons)
            {
                button.IsTouchable = false;
            }

            UnselectedButtons.Remove(PressedButton);

            // The request starts before the animations and is awaited only after them, so the
            // service call and the button state changes run at the same time.
            var serviceResult = _minigameRequestorComponent.DoRequest(Buttons.IndexOf(PressedButton));

            await PressedButton.ToStateAsync("win");
            await UnselectedButtons.ToStateAsync("dis");

            MiniGameResult = await serviceResult;

            Done();
        }

        protected override Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
        {
            return TaskUtils.CompletedTask;
        }

        protected override Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
        {
            return TaskUtils.CompletedTask;
        }

        protected override void ConfigurePopupComponents(SpinResponseEx response)
        {
        }
    }
}
