/*
 * Shows the start popup for the beer boot bonus and drives it through the scene's own state
 * machine. Showing the popup posts "on". The popup closes itself when the "off" state's enter
 * action completes.
 */
using Evtero;
using Evtero.Ext;
using Evtero.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups
{
    [MachinesSceneResource("popups/scatter/start_beer_boot/scene.object")]
    class StartBeerBootBonusPopup : Popup<Unit>
    {
        private readonly SceneObject _rootSceneObject;

        public StartBeerBootBonusPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;
            // Holds the "off" state despite its name. The popup closes only once the scene's state
            // machine reaches off and that state's enter action finishes.
            var to_on = rootSceneObject.StateMachine.FindStateById("off");
            to_on.EnterAction.Done += () => DoClose(Unit.Nothing);
        }

        public override void OnShow()
        {
            _rootSceneObject.PostStateMachineEvent("on");
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed) return;
            base.Dispose(disposing);
        }
    }
}
