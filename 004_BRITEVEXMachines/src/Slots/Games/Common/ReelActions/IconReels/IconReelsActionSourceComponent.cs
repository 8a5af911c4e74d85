/*
 * Supplies the named start and stop steps for reels drawn as icon reels. Each list pairs a display
 * name with a step function, and the list order sets the sequence; for stopping it is delay, stop
 * request, stop sounds, then wait for Idle. The start, stop and wait steps split the linear reel
 * number into gamefield and reel indexes using the configured reel count. They reach the icon reel
 * through GameEnvironment.IconRenderObject, which must implement IIconReelControl and
 * IIconReelFeedback, or the as-casts give null. Steps not defined here come from
 * ReelsActionSourceComponent.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.StandardIcons;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels
{
    public class IconReelsActionSourceComponent : ReelsActionSourceComponent
    {
        /// <summary>
        /// Highlight stopping and both start delays are inherited; StartReelFunc is the only start
        /// step overridden in this class.
        /// </summary>
        public override KeyValuePair<string, ReelStartFunc>[] CreateStartReelActions()
        {
            return new[] {
                new KeyValuePair<string, ReelStartFunc>("Do Stop Highlight", StopHighlightFunc),
                new KeyValuePair<string, ReelStartFunc>("Delay Before Start Reel", DelayStartReelFunc),
                new KeyValuePair<string, ReelStartFunc>("Do Start Reel", StartReelFunc),
                new KeyValuePair<string, ReelStartFunc>("Delay After Accelerated Reel", DelayAcceleratedReelFunc),
            };
        }

        public override KeyValuePair<string, ReelStopFunc>[] CreateStopReelActions()
        {
            return new[] {
                new KeyValuePair<string, ReelStopFunc>("Delay Stop Reel", DelayStopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Stop Reel", StopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Stop Reel Sounds", StopReelSoundsFunc),
                new KeyValuePair<string, ReelStopFunc>("Wait For Reel Stopped", WaitReelStoppedFunc),
            };
        }

        public override IIntervalActionBuilder[] StartReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            int gamefieldIndex;
            int reelIndex;
            // gamefieldIndex becomes the builder's reel index and reelIndex becomes its line
            // index. reelIndex also picks the icon id from ReelIcons, so ReelIcons must have more
            // than reelIndex entries.
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStartAnimationInfo.Reel.ReelNumber, GameEnvironment.ReelConfig.ReelCount, out gamefieldIndex, out reelIndex);
            // Only the vertical component of the reel speed is used as the icon reel speed.
            return new IIntervalActionBuilder[] { 
                new StartIconReelActionBuilder(GameEnvironment.IconRenderObject as IIconReelControl, gamefieldIndex, reelIndex, currentReelStartAnimationInfo.Reel.ReelIcons[reelIndex], currentReelStartAnimationInfo.Reel.Speed.Y)
            };
        }

        /// <summary>
        /// Waits the reel's BeginReelStopDelay before the stop request step that follows it runs.
        /// </summary>
        public override IIntervalActionBuilder[] DelayStopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            return new IIntervalActionBuilder[] { 
                new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Reel.BeginReelStopDelay)
            };
        }

        public override IIntervalActionBuilder[] StopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            int gamefieldIndex;
            int reelIndex;
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStopAnimationInfo.Reel.ReelNumber, GameEnvironment.ReelConfig.ReelCount, out gamefieldIndex, out reelIndex);
            // Written without a namespace, this name resolves to the StopIconReelActionBuilder in
            // this namespace, not the one in ActionBuilders, which is not imported. The icon id
            // comes from ReelIcons at reelIndex, as in StartReelFunc.
            return new IIntervalActionBuilder[] { 
                new StopIconReelActionBuilder(GameEnvironment.IconRenderObject as IIconReelControl, gamefieldIndex, reelIndex, currentReelStopAnimationInfo.Reel.ReelIcons[reelIndex])
            };
        }

        public override IIntervalActionBuilder[] WaitReelStoppedFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            int gamefieldIndex;
            int reelIndex;
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStopAnimationInfo.Reel.ReelNumber, GameEnvironment.ReelConfig.ReelCount, out gamefieldIndex, out reelIndex);
            // This step is needed after the stop request, because that request only asks the reel
            // to stop; this step holds the sequence until the same gamefield and reel report Idle.
            return new IIntervalActionBuilder[] { 
                new ActionBuilders.WaitIconReelStoppedIntervalActionBuilder(GameEnvironment.IconRenderObject as IIconReelFeedback, gamefieldIndex, reelIndex)
            };
        }
    }
}
