/*
 * Decides reel by reel whether a stopping reel gets highlight and blink-icon data, under a
 * consecutive rule. Anticipation continues only while every earlier reel in the trigger icon's
 * configured reel sequence also shows a trigger icon. Highlight additionally requires the reel to
 * be anticipated in config. A reel without its own trigger borrows the icon of the nearest earlier
 * reel that has one. Reel stop infos are indexed by reel number throughout.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior;
using Evtero;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.ConsecutiveAnticipatingBehaviour
{
    public class ConsecutiveAnticipatingReelsActionDataBuilderComponent : PreAnticipatingReelsActionDataBuilderComponent
    {
        /// <summary>
        /// A reel with its own trigger is highlighted unless it is reel 0. A reel without one is
        /// highlighted only if the chain starting from the nearest earlier trigger reel reaches it.
        /// </summary>
        protected override bool NeedCreateHighlightInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, 
            ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            var result = false;
            if (reelInfo.IsAnticipatedInConfig)
            {
                if (triggerIconInfo != null)
                {
                    result = !IsFirstReel(reelInfo) && CheckAnticipatedCombination(reelStopAnimationInfos, triggerIconInfo, reelInfo.ReelNumber, context.AnticipationConfig);
                }
                else
                {
                    result = CheckPossibleAnticipatedCombination(reelStopAnimationInfos, reelInfo.ReelNumber, context.AnticipationConfig);
                }
            }
            return result;
        }

        protected override int GetPreviousTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.ReelInfo currentReelInfo)
        {
            // Expects some earlier reel to hold a trigger icon, since the search result is
            // dereferenced without a null check.
            return FindPreviousReelWithTriggerIcon(reelStopAnimationInfos, currentReelInfo.ReelNumber).TriggerIcon.IconIndex;
        }

        protected override bool NeedCreateBlinkIconInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, 
            ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, 
            ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelStopAnimationInfo.AccelerationInfo accelerationInfo, 
            ReelsActionsContext context)
        {
            var result = false;

            if (triggerIconInfo != null)
            {
                // Reel 0 with a trigger always blinks, unlike under the highlight rule. Reels
                // without a trigger never blink.
                result = IsFirstReel(reelInfo) || CheckAnticipatedCombination(reelStopAnimationInfos, triggerIconInfo, reelInfo.ReelNumber, context.AnticipationConfig);
            }

            return result;
        }

        protected override SoundPlayerNode GetBlinkIconInfoSound(int reel, int iconIndex, ReelsActionsContext context)
        {
            return context.SoundModel.GetAnticipatorSound(reel, iconIndex);
        }

        private static bool IsFirstReel(ReelStopAnimationInfo.ReelInfo reelInfo)
        {
            return reelInfo.ReelNumber == 0;
        }
        
        private static bool CheckAnticipatedCombination(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, 
            ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, int reel, IAnticipationConfig anticipationConfig)
        {
            var result = true;
            // Example: with sequence {0, 1, 2, 3, 4}, reel 3 checks reels 0, 1 and 2, and any of
            // them without a trigger icon ends the chain. If the reel is not in the sequence,
            // IndexOf gives -1, the loop is skipped and the result is true.
            var anticipationReels = anticipationConfig.AnticipationReels[triggerIconInfo.IconPositionInConfig];

            var reelIndex = Array.IndexOf(anticipationReels, reel);

            for (var i = 0; i < reelIndex; i++)
            {
                if (reelStopAnimations[anticipationReels[i]].TriggerIcon == null)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        private static bool CheckPossibleAnticipatedCombination(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reel, IAnticipationConfig anticipationConfig)
        {
            var result = false;

            var reelStopAnimationInfo = FindPreviousReelWithTriggerIcon(reelStopAnimations, reel);

            // The search returns null when no earlier reel has a trigger, which always happens for
            // reel 0, and then no combination is possible.
            if (reelStopAnimationInfo?.TriggerIcon != null)
            {
                result = CheckAnticipatedCombination(reelStopAnimations, reelStopAnimationInfo.TriggerIcon, reel, anticipationConfig);
            }

            return result;
        }

        private static ReelStopAnimationInfo FindPreviousReelWithTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reel)
        {
            ReelStopAnimationInfo result = null;

            // Scans downward from the reel just before this one, so the nearest trigger reel is
            // the one returned.
            for (var i = reel - 1; i >= 0; i--)
            {
                if (reelStopAnimations[i].TriggerIcon != null)
                {
                    result = reelStopAnimations[i];
                    break;
                }
            }

            return result;
        }
    }
}
