/*
 * Republishes reel engine notifications as its own events and keeps a simple Idle or Animating
 * state for the reels. Subclasses call the protected On methods from whatever engine they listen
 * to.
 */
using BRITEVEX.Machines.Slots.Components;
using System;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;

namespace BRITEVEX.Machines.Slots.Games.Common.EventSystem
{
    public class BaseEngineEventSystemComponent : SlotComponentBase
    {
        public IconReelSlotState StateEngine { get; private set; }

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers does not hit
        /// a null delegate.
        /// </summary>
        public event Action SlotsStopped = () => { };
        public event Action<int> ReelStarting = (a) => { };
        public event Action<int> ReelStopped = (a) => { };

        public BaseEngineEventSystemComponent()
        {
            StateEngine = IconReelSlotState.Idle;
        }

        protected void OnSlotStop()
        {
            StateEngine = IconReelSlotState.Idle;
            SlotsStopped();
        }

        protected void OnReelStarting(int reel)
        {
            // The state is set before the event is raised, so handlers already see Animating.
            StateEngine = IconReelSlotState.Animating;
            ReelStarting(reel);
        }

        protected void OnReelStopped(int reel)
        {
            // A single reel stopping leaves the state as it is; only OnSlotStop returns it to
            // Idle.
            ReelStopped(reel);
        }
    }
}
