/*
 * Shows the surprise bonus popup and posts its "anim" state event on show. It awaits that event's
 * completion and then closes itself with Unit.Nothing, so it dismisses without any user input.
 */
using System;
using Evtero;
using Evtero.Ext;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Windowing;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames
{
    [MachinesSceneResource("popups/surprise_bonus/scene.object")]
    class SurpriseBonusPopup : Popup<Unit>
    {
        private const string AnimState = "anim";

        public SurpriseBonusPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject) {}

        public override async void OnShow()
        {
            base.OnShow();
            await _sceneObject.PostStateMachineEventAsync(AnimState);
            DoClose(Unit.Nothing);
        }
    }
}
