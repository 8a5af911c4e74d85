/*
 * Shapes anticipation actions for consecutive anticipation. The separate highlight step yields no
 * actions at all. When a reel stops, a stop-highlight action is produced for that reel only if its
 * stop info carries highlight data, and that action is driven by the engine's anticipator
 * activator.
 */
using System;

using Core.Utils;

using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.ConsecutiveAnticipatingBehaviour
{
    public class ConsecutiveAnticipatingReelsActionSourceComponent : PreAnticipatingReelsActionSourceComponent
    {
        protected override IIntervalActionBuilder[] StopCurrentReelAnticipationFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto,
            ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // The previous and next reel infos are not consulted; only the current reel's
            // highlight data decides. A reel without highlight data gets an empty array rather
            // than null.
            if (currentReelStopAnimationInfo.Highlight != null)
            {
                return new IIntervalActionBuilder[] {new StopReelHighlightIntervalActionBuilder(
                    engineReelsStopAnimationDto.AnticipatorActivator, 
                    currentReelStopAnimationInfo.Reel.ReelNumber)};
            }

            return Array<IIntervalActionBuilder>.Empty;
        }

		protected override IIntervalActionBuilder[] HighlightFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto,
            ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
			// Always empty, so this step contributes no highlight builders.
			return Array<IIntervalActionBuilder>.Empty;
        }
    }
}
