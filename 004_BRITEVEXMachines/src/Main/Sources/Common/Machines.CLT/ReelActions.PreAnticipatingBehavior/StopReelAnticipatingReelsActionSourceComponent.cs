/*
 * Changes the pre-anticipating stop steps so that ending highlights follows the reel stop itself,
 * and the separate highlight step does nothing. A first-triggered reel therefore no longer gets
 * its highlight started after stopping. Non-first-triggered accelerated reels still start theirs
 * in PreviousReelStopFunc.
 */
using System.Collections.Generic;
using Core.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior
{
    public class StopReelAnticipatingReelsActionSourceComponent : PreAnticipatingReelsActionSourceComponent
    {
        public override IIntervalActionBuilder[] StopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            List<IIntervalActionBuilder> intervalActionBuilders = new List<IIntervalActionBuilder>();

            // The base stop builders come first, so the highlight is ended only after this reel's
            // own stop actions.
            intervalActionBuilders.AddRange(base.StopReelFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo));

            // The first reel has no previous info, so it keeps its highlight. Every later
            // highlighted reel ends the highlights of all currently highlighted reels, with -1 as
            // the trigger index.
            if (currentReelStopAnimationInfo.Highlight != null && previousReelStopAnimationInfo != null)
            {
                int[] previousReelSymbols = ReelsStopAnimationDtoAnalyzer.GetHighlightedReels(engineReelsStopAnimationDto.ReelStopAnimations);
                intervalActionBuilders.Add(new StopReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, previousReelSymbols, -1));
            } 

            return intervalActionBuilders.ToArray();
        }

        protected override IIntervalActionBuilder[] HighlightFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // No builders are returned, so the anticipated-reel branch of the base HighlightFunc
            // no longer stops highlights either.
            return Array<IIntervalActionBuilder>.Empty;
        }
    }
}
