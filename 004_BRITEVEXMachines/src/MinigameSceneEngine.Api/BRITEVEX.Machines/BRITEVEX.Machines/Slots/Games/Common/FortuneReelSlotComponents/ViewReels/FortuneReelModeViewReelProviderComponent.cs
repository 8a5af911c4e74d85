/*
 * Slot component holding the current middle reel mode and view reels of a fortune reel slot, and
 * dispatching an event when the reels change.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels
{
    public class FortuneReelModeViewReelProviderComponent : SlotComponentBase
    {
        public const string UpdatedEventId = "FortunesModeViewReelProviderUpdatedEvent";

        /// <summary>
        /// Starts as Regular, and nothing in this class changes it.
        /// </summary>
        public FortuneReelMiddleReelMode CurrentMiddleReelMode { get; private set; }

        public List<List<int>> CurrentViewReels { get; private set; }

        public FortuneReelModeViewReelProviderComponent()
        {
            CurrentMiddleReelMode = FortuneReelMiddleReelMode.Regular;
            CurrentViewReels = new List<List<int>>();
        }

        public void UpdateViewReels(List<List<int>> viewReels)
        {
            if (viewReels == null)
            {
                return;
            }

            // Each reel is copied, so later changes to the caller's lists do not reach the stored
            // reels; null input keeps the old reels and sends no event.
            CurrentViewReels = viewReels.Select(reel => new List<int>(reel)).ToList();
            NotifyUpdated();
        }

        private void NotifyUpdated()
        {
            // The event is skipped when no game environment or dispatcher is attached, so updates
            // made before attachment pass silently.
            if (GameEnvironment != null && GameEnvironment.SlotEventDispatcher != null)
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(UpdatedEventId, (IEventData)null));
            }
        }
    }
}
