/*
 * Start-free-spins popup whose extra setup chooses between a wild-reels state and the base class's
 * parameters.
 */
using Evtero.Scene;
using Evtero.Ext;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    [MachinesSceneResource("popups/start_freespins/scene.object")]
    internal class AliceReturnStartFreespinPopup : StartFreeSpinPopup
    {
        public AliceReturnStartFreespinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }


        public AliceReturnStartFreespinPopup WithFreespinParams(bool isWildReels, bool isAdditional)
        {
            // Only the wild-reels case that is not additional posts "freespins_add_1". Every other
            // case uses WithParams, whose result is cast back so calls can chain.
            if (isWildReels && !isAdditional)
            {
                _sceneObject.PostStateMachineEvent("freespins_add_1");
                return this;
            }
            else
            {
                return (AliceReturnStartFreespinPopup)WithParams(isAdditional);
            }
        }
    }
}
