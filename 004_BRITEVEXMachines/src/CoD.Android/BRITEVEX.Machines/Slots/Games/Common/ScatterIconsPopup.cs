/*
 * Declares a scene-backed UI control for the scatter popup, loaded from the given scene resource,
 * with no behavior beyond its UIControl base.
 */
using Evtero.Logging;
using Evtero.Scene;
using Evtero.SceneV2;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    public class ScatterIconsPopup : UIControl
    {
        public ScatterIconsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
