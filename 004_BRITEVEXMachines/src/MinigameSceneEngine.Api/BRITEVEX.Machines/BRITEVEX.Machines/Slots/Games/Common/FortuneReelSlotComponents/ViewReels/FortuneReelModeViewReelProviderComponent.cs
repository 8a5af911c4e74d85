using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels
{
    /// <summary>
    /// Keeps the reels the Fortune Reel machine shows and the mode of its middle reel (tall icons in the regular mode,
    /// single icons in the fortune mode), and tells the components when either changes
    /// ("FortunesModeViewReelProviderUpdatedEvent").
    /// </summary>
    public class FortuneReelModeViewReelProviderComponent : SlotComponentBase
    {
        public const string UpdatedEventId = "FortunesModeViewReelProviderUpdatedEvent";

        public FortuneReelMiddleReelMode CurrentMiddleReelMode { get; private set; }

        public List<List<int>> CurrentViewReels { get; private set; }

        public FortuneReelModeViewReelProviderComponent()
        {
            CurrentMiddleReelMode = FortuneReelMiddleReelMode.Regular;
            CurrentViewReels = new List<List<int>>();
        }

        /// <summary>
        /// The middle reel's mode for the bet's feature trigger. Our reading (no file of the first commit says which
        /// trigger plays which mode): the base bet range (trigger 0 or none) keeps the regular middle reel, a higher
        /// bet range's trigger plays the fortune middle reel.
        /// </summary>
        public void UpdateMiddleReelMode(int triggerId)
        {
            var mode = triggerId > 0 ? FortuneReelMiddleReelMode.Fortune : FortuneReelMiddleReelMode.Regular;
            if (mode == CurrentMiddleReelMode)
            {
                return;
            }

            CurrentMiddleReelMode = mode;
            NotifyUpdated();
        }

        public void UpdateViewReels(List<List<int>> viewReels)
        {
            if (viewReels == null)
            {
                return;
            }

            CurrentViewReels = viewReels.Select(reel => new List<int>(reel)).ToList();
            NotifyUpdated();
        }

        private void NotifyUpdated()
        {
            if (GameEnvironment != null && GameEnvironment.SlotEventDispatcher != null)
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(UpdatedEventId, (IEventData)null));
            }
        }
    }
}
