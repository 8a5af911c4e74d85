/*
 * Map transition shown between rounds. Show animates the popup in, plays the statechange animation
 * for a round, and ends with a fixed wait. Hide animates the popup out. Restore jumps straight to
 * the static popup and the round's state, then waits.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class TransitionPopup : SceneBase
    {
        private SceneObject _transition;
        private SceneObject _popup;

        protected override string ScenePath
        {
            get { return "bonus/transition/scene.object"; }
        }


        protected override void OnInitialize()
        {
            _transition = Scene.ById("map_states");
            _popup = Scene.ById("popup");
        }

        internal async Task Show(int roundId)
        {
            await _popup.ToStateAsync("show");
            await _transition.ToStateAsync(string.Format("statechange_{0}", roundId));
            await Scene.WaitAsync(1250f);
        }

        internal async Task Hide()
        {
            await _popup.ToStateAsync("hide");
        }

        internal async Task Restore(int roundId)
        {
            // Both states are set without awaiting, so no animation runs. For example, roundId 3
            // gives state_3 rather than statechange_3.
            _popup.ToState("static");
            _transition.ToState(string.Format("state_{0}", roundId));
            await Scene.WaitAsync(2000f);
        }
    }
}
