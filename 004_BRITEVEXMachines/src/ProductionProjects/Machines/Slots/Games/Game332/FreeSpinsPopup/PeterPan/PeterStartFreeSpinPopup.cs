/*
 * Start-free-spin popup bound to the peter scene resource. WithIcon posts a state event to its
 * "icons" child to pick which icon is shown, and returns the popup so calls can be chained.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    [MachinesSceneResource("popups/peter/scene.object")]
    internal class PeterStartFreeSpinPopup : StartFreeSpinPopup
    {
        private const int IconOffset = 13;
        private const string IconsKey = "icons";
        private const string IconsStatePattern = "state_{0}";
        private readonly SceneObject _rootSceneObject;

        public PeterStartFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;
        }

        public PeterStartFreeSpinPopup WithIcon(int iconIndex)
        {
            // The state name is the icon index minus 13. For example, iconIndex 15 posts
            // "state_2", and an index below 13 produces a negative suffix.
            _rootSceneObject.BFSearch<SceneObject>(IconsKey).PostStateMachineEvent(string.Format(IconsStatePattern, iconIndex - IconOffset));
            return this;
        }
    }
}
