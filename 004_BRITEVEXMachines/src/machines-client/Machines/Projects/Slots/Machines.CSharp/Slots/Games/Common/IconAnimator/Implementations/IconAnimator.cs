/*
 * Drives icon animations through the icon scene nodes' state machines and tracks which reel/icon
 * pairs are running. Starting an animation skips pairs that are already tracked. For a new pair,
 * it first subscribes a one-shot handler that marks the pair Finished when the start state's enter
 * action completes. It then posts the start event to the icon node's first child, plays any
 * anticipator sound and records the pair. Stopping posts the stop event, stops the icon's sound
 * and drops the pair. A pair stays tracked after Finished until it is stopped, and until then a
 * repeat start is ignored.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Dtos;
using Linq.Extras;
using Evtero;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using ReelsEngine;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator
{
    public class IconAnimator : IIconAnimator
    {
        private readonly IIconAnimationConfig _iconAnimationConfig;
        private readonly IIconModel _iconModel;
        /// <summary>
        /// Lists the pairs started and not yet stopped, whether Started or Finished. This list is
        /// the only thing that guards against double starts.
        /// </summary>
        private readonly List<IconAnimationInfo> _iconAnimationInfos;
        private readonly IReelSoundModel _reelSoundModel;

        public IconAnimator(IIconAnimationConfig iconAnimationConfig, IIconModel iconModel,
            IReelSoundModel reelSoundModel)
        {
            _iconAnimationConfig = iconAnimationConfig;
            _iconModel = iconModel;
            _reelSoundModel = reelSoundModel;
            _iconAnimationInfos = new List<IconAnimationInfo>();
        }

        public IconAnimationToken StartIconAnimation(int reelIndex, params int[] iconIndexes)
        {
            var animationInfos = new List<IconAnimationInfo>();

            foreach (var iconIndex in iconIndexes)
            {
                // IndexOf with a predicate returns -1 when no tracked entry matches. An index
                // repeated in iconIndexes is started only once, because the first start adds it to
                // the list. The returned token holds only newly started pairs.
                if (_iconAnimationInfos.IndexOf(animationInfo => animationInfo.ReelIconInfo.ReelIndex == reelIndex && animationInfo.ReelIconInfo.IconId == iconIndex) == -1)
                {
                    animationInfos.Add(ProcessStartAnimation(reelIndex, iconIndex));
                }
            }

            return new IconAnimationToken(animationInfos);
        }

        public void StopIconAnimation(int reelIndex)
        {
            // ProcessStopAnimation removes entries from _iconAnimationInfos while this loop runs,
            // so the loop goes over what ToArrayOrSelf returns rather than over the list itself.
            foreach (var animationInfo in _iconAnimationInfos.ToArrayOrSelf())
            {
                if (animationInfo.ReelIconInfo.ReelIndex == reelIndex)
                {
                    ProcessStopAnimation(animationInfo.ReelIconInfo.ReelIndex, animationInfo.ReelIconInfo.IconId);
                }
            }
        }

        public void StopIconAnimation(int reelIndex, params int[] iconIndexes)
        {
            foreach (var iconIndex in iconIndexes)
            {
                // Indexes that were never started, or were already stopped, are ignored by
                // ProcessStopAnimation.
                ProcessStopAnimation(reelIndex, iconIndex);
            }
        }

        private IconAnimationInfo ProcessStartAnimation(int reelIndex, int iconIndex)
        {
            var iconAnimationInfo = new IconAnimationInfo(reelIndex, iconIndex);
            
            // The icon node must be a ContainerNode whose first child is a ControlNode, which
            // carries the state machine.
            var iconObject = (SceneObjectNode.AsNode(_iconModel.Icon(reelIndex, iconIndex)) as ContainerNode);
            var anticipatorSound = _reelSoundModel.GetAnticipatorSound(reelIndex, iconIndex);

            // The Done handler is subscribed before the start event is posted, so a completion
            // raised while the event is handled still reaches it.
            SubscribeOnActionDone(iconAnimationInfo, iconObject);

            (iconObject.Children[0] as ControlNode).PostStateMachineEvent(_iconAnimationConfig.StartAnimationState);
            if (anticipatorSound != null)
                anticipatorSound.Play();

            iconAnimationInfo.State = IconAnimationState.Started;
            _iconAnimationInfos.Add(iconAnimationInfo);

            return iconAnimationInfo;
        }

        private void SubscribeOnActionDone(IconAnimationInfo iconAnimationInfo, ContainerNode iconObject)
        {
            var animationBoosterObject = (ControlNode)iconObject.Children[0];
            var animState = animationBoosterObject.StateMachine.FindStateById(_iconAnimationConfig.StartAnimationState);

            // The variable is declared as null first so the lambda can refer to itself and
            // unsubscribe after its first run.
            Action actionOnDone = null;
            actionOnDone = () =>
            {
                animState.EnterAction.Done -= actionOnDone;
                iconAnimationInfo.State = IconAnimationState.Finished;
            };
            animState.EnterAction.Done += actionOnDone;
        }

        private void ProcessStopAnimation(int reelIndex, int iconIndex)
        {
            var indexOfAnimationInInfo = _iconAnimationInfos.IndexOf(info => info.ReelIconInfo.ReelIndex == reelIndex && info.ReelIconInfo.IconId == iconIndex);
            if (indexOfAnimationInInfo > -1)
            {
                var boosterObject = _iconModel.Icon(_iconAnimationInfos[indexOfAnimationInInfo].ReelIconInfo.ReelIndex, _iconAnimationInfos[indexOfAnimationInInfo].ReelIconInfo.IconId);
                // The sound stopped here comes from GetIconSound for the icon index alone. It is
                // not the anticipator sound that ProcessStartAnimation played.
                var iconSound = _iconModel.GetIconSound(_iconAnimationInfos[indexOfAnimationInInfo].ReelIconInfo.IconId);

                (boosterObject.Children[0] as ControlNode).PostStateMachineEvent(_iconAnimationConfig.StopAnimationState);
                if (iconSound != null)
                    iconSound.Stop();

                // This removes the tracked entry, so a later StartIconAnimation for the same pair
                // starts it again.
                _iconAnimationInfos.Remove(_iconAnimationInfos[indexOfAnimationInInfo]);
            }
        }
    }
}
