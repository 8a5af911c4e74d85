/*
 * Decides for each reel whether to create highlight and acceleration info for its stop animation,
 * and which icon the highlight targets. NeedCreateHighlightInfo gates CreateStopReelHighlightInfo,
 * and the acceleration check requires that highlight info exists, so a reel is accelerated only
 * when it is also highlighted. Without a trigger icon, the highlight falls back to the icon
 * counted most often on earlier reels.
 */
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior
{
    [System.Obsolete("Please, use NextReelHighlightReelsActionDataBuilderComponent instead, for this behaviour")]
    public class PreAnticipatingReelsActionDataBuilderComponent : ReelsActionDataBuilderComponent
    {
        protected override ReelStopAnimationInfo.HighlightInfo CreateStopReelHighlightInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            ReelStopAnimationInfo.HighlightInfo highlightInfo = null;
            
            if (NeedCreateHighlightInfo(reelStopAnimations, reelInfo, triggerIconInfo, context))
            {
                // With a trigger icon, the position is the first index of that icon in ReelIcons.
                // Without one, the icon comes from earlier reels and the position stays 0.
                int iconIndex;
                int iconPosInIcons = 0;
                if (triggerIconInfo != null)
                {
                    iconIndex = triggerIconInfo.IconIndex;
                    iconPosInIcons = reelInfo.ReelIcons.IndexOf(x => x == iconIndex);
                }
                else
                {
                    iconIndex = GetPreviousTriggerIcon(reelStopAnimations, reelInfo);
                }
                highlightInfo = new ReelStopAnimationInfo.HighlightInfo(iconIndex, iconPosInIcons);
            }
                
            return highlightInfo;
        }

        /// <summary>
        /// Takes the (icon, attempts) pairs gathered for the reels before this one and keeps the
        /// icon with the most attempts.
        /// </summary>
        protected virtual int GetPreviousTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo currentReelInfo)
        {
            List<KeyValuePair<int, int>> triggerIcons = ReelsStopAnimationDtoAnalyzer.GetAllTriggeredIconsAttempts(reelStopAnimations, currentReelInfo);
            return GetTriggerIconIndexWithMaxAttempts(triggerIcons);
        }

        /// <summary>
        /// The strict greater-than keeps the first icon on ties, and an empty list or attempt
        /// counts all at or below 0 give icon 0. For example, [(5,2), (9,3), (4,3)] gives 9,
        /// because 4 only ties.
        /// </summary>
        protected int GetTriggerIconIndexWithMaxAttempts(List<KeyValuePair<int, int>> triggerIcons)
        {
            int triggerIconIndex = 0;
            int triggerIconIndexMaxAttempts = 0;
            for (int i = 0; i < triggerIcons.Count; i++)
            {
                if (triggerIcons[i].Value > triggerIconIndexMaxAttempts)
                {
                    triggerIconIndex = triggerIcons[i].Key;
                    triggerIconIndexMaxAttempts = triggerIcons[i].Value;
                }
            }
            return triggerIconIndex;
        }

        protected override bool NeedCreateHighlightInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            
            // The reel must be anticipated in config. It must also either follow an earlier
            // highlighted reel, which carries the highlight forward, or be able to win through the
            // trigger icon.
            return reelInfo.IsAnticipatedInConfig
                    && (ReelsStopAnimationDtoAnalyzer.IsAnyPreviousReelHighlighted(reelStopAnimations, reelInfo.ReelNumber)
                     || ReelsStopAnimationDtoAnalyzer.CouldReelBeWinByTriggerIcon(reelStopAnimations, reelInfo, triggerIconInfo, context.AnticipationConfig));
        }

        protected override bool NeedCreateAccelerationInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelsActionsContext context)
        {
            // Acceleration needs the reel to be not reported as first triggered, to be anticipated
            // in config and to have highlight info. Its result therefore depends on the highlight
            // decision made for the same reel.
            return !(
                
                ReelsStopAnimationDtoAnalyzer.IsReelFirstTriggered(reelStopAnimations, reelInfo, triggerIconInfo, context.AnticipationConfig))
                   && reelInfo.IsAnticipatedInConfig
                   && highlightInfo != null;
        }
    }
}
