/*
 * Plays the jackpot anticipation steps listed in JackpotWinAnticipationDto. Each step's jackpot id
 * selects a resource path from _resourceInfos, and that path locates the loaded resource
 * reference. "Show Set" can attach the instance to the holder and move it to a reel cell, then
 * switches the state of its "anim" node according to the step's state. The "end" set only disposes
 * resources for steps marked Remove. The holder is looked up in OnInitialize, so that must run
 * before "Show Set" is built.
 */
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Container that positioned animation instances are added to. It is null until
        /// OnInitialize finds it.
        /// </summary>
        private ContainerNode _featureHolder;
        /// <summary>
        /// Maps a jackpot id to its resource path. An id without an entry throws
        /// KeyNotFoundException in both animation sets.
        /// </summary>
        private Dictionary<int, string> _resourceInfos;
        private string _featureHolderId;

        public JackpotWinAnticipationActionSource(Dictionary<int, string> resourceInfos, string featureHolderId)
        {
            _resourceInfos = resourceInfos;
            _featureHolderId = featureHolderId;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, Evtero.Actions.AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, Evtero.Actions.AbstractIntervalAction>>
                       {
                           { "Show Set", ShowSetFunc },
                           { "end", EndSetFunc }
                       };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The feature set passes "anticipators_holder" as the id searched for here.
            _featureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>(_featureHolderId);
        }

        private Evtero.Actions.AbstractIntervalAction ShowSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            foreach (JackpotWinAnticipationInfo jackpotWinAnticipationInfo in ((JackpotWinAnticipationDto)featureBuilderViewInfo.CurrentFeatureViewDto).AnticipationAnimations)
            {
                string jackpotPath = _resourceInfos[jackpotWinAnticipationInfo.JackpotId];
                var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(jackpotPath);
                // Every state change below acts on this "anim" node, not on the resource's root
                // instance.
                var jackpotAnimation = resourceReference.ControlInstance.BfSearch<ControlNode>("anim");

                ReelLinePositionIconInfo animationPosition = jackpotWinAnticipationInfo.AnimationPosition;

                // The data builder gives positions only to Show and Restore steps. Hide and Remove
                // steps have none, so they act on an instance placed by an earlier step.
                if (animationPosition != null)
                {
                    // Attaching to the holder is queued before the reel position change.
                    actionBuilder.Add(new AddChildToHolderAction(_featureHolder, resourceReference.Instance));
                    var positionOnReelsDto = actionFeatureContext.PositionOnReelsDto;
                    // The position helper is chosen by the icon's game field index, so each game
                    // field is positioned separately.
                    var positionOnReelsEngineDto = positionOnReelsDto.GetPositionOnReelsEngineDto(animationPosition.GameFieldIndex);
                    actionBuilder.Add(new ChangePositionOnReelAction(positionOnReelsEngineDto, animationPosition.ReelIndex, animationPosition.LineIndex, () => jackpotAnimation));
                }
               
                // Show uses the fixed "show" and "cycle" states. Restore uses the name chosen by
                // the data builder ("anim_end" or "cycle"). Hide switches to "play".
                switch (jackpotWinAnticipationInfo.AnimationState)
                {
                    case JackpotAnimationState.Show:
                        actionBuilder.Add(new WaitAndChangeStateAction("show", "cycle", jackpotAnimation));
                        break;
                    case JackpotAnimationState.Restore:
                        actionBuilder.Add(new ChangeStateAction(jackpotWinAnticipationInfo.AnimationStateName, () => jackpotAnimation.StateMachine));
                        break;
                    case JackpotAnimationState.Hide:
                        actionBuilder.Add(new ChangeStateAction("play", () => jackpotAnimation.StateMachine));
                        break;
                    // Remove adds nothing to this set. Its resource is disposed in the "end" set.
                    case JackpotAnimationState.Remove:
                        break;
                    default:
                        // Any other enum value throws while the set is being built, before any
                        // action runs.
                        throw new ArgumentOutOfRangeException($@"{nameof(jackpotWinAnticipationInfo.AnimationState)} can't be shown");
                }
            }

            return actionBuilder.Build();
        }

        private Evtero.Actions.AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            foreach (JackpotWinAnticipationInfo jackpotWinAnticipationInfo in ((JackpotWinAnticipationDto)featureBuilderViewInfo.CurrentFeatureViewDto).AnticipationAnimations)
            {
                string jackpotPath = _resourceInfos[jackpotWinAnticipationInfo.JackpotId];
                var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(jackpotPath);
                
                // Only Remove steps are disposed. Resources used by Show, Restore or Hide steps
                // stay loaded.
                if (jackpotWinAnticipationInfo.AnimationState == JackpotAnimationState.Remove)
                {
                    actionBuilder.Add(new DisposeResourceAction(resourceReference));
                }
            }

            return actionBuilder.Build();
        }
    }
}
