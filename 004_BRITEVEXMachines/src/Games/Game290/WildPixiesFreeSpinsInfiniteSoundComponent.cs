/*
 * Ties the inherited `_bgSound` to the scatter state of the state machine. Entering scatter
 * attaches the sound to the environment's tickable object and starts it. Exiting scatter detaches
 * it.
 */
#region using directives


using BRITEVEX.Machines.Common.Extensions;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Cheats;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesFreeSpinsInfiniteSoundComponent : FreeSpinsInfiniteSoundComponent
    {
        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            StateMachine.Scatter.Entered += ScatterOnEntered;
            StateMachine.Scatter.Exited += ScatterOnExited;
        }

        private void ScatterOnEntered()
        {
            GameEnvironment.TickableObject.AddChild(_bgSound);
            StartBgSound();
        }

        private void ScatterOnExited()
        {
            // No stop call is made here; the sound is only removed from the tickable object.
            GameEnvironment.TickableObject.RemoveChild(_bgSound);
        }

        #endregion
    }
}
