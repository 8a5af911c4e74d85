/*
 * Describes how one reel stops: which trigger icon it tracks, which icon to highlight, how it may
 * accelerate, the reel itself with its delays, callbacks and stop sound, and an optional blinking
 * icon. The outer class only groups five nested records. Every field is readonly except
 * AccelerationInfo.IsAcceleratedNow, so that flag is the one value callers can change after
 * construction. The extension method at the end lets stop code check for a blink sound without
 * doing its own null checks.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Utils;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel
{
    public class ReelStopAnimationInfo
    {
        public readonly TriggerIconInfo TriggerIcon;
        public readonly HighlightInfo Highlight;
        public readonly AccelerationInfo Acceleration;
        public readonly ReelInfo Reel;
        public readonly BlinkIconInfo BlinkIcon;

        /// <summary>
        /// Chains to the five-argument constructor with a null BlinkIcon, so a reel built this way
        /// reports no blink stop sound through IsBlinkIconStopSoundPresent.
        /// </summary>
        public ReelStopAnimationInfo(TriggerIconInfo triggerIcon, HighlightInfo highlight, AccelerationInfo acceleration, ReelInfo reel)
            : this(triggerIcon, highlight, acceleration, reel, null)
        {
        }

        public ReelStopAnimationInfo(TriggerIconInfo triggerIcon, HighlightInfo highlight, AccelerationInfo acceleration, ReelInfo reel, BlinkIconInfo blinkIcon)
        {
            TriggerIcon = triggerIcon;
            Highlight = highlight;
            Acceleration = acceleration;
            Reel = reel;
            BlinkIcon = blinkIcon;
        }

        public class TriggerIconInfo
        {
            public readonly int IconIndex;
            public readonly int IconPositionInConfig;
            public readonly int IconsForWin;
            public readonly IReadOnlyList<int> RemainWinReelNumbers;

            /// <summary>
            /// The array passed as remainWinReelNumbers is kept by reference as the read-only list,
            /// so later writes to that array show through RemainWinReelNumbers.
            /// </summary>
            public TriggerIconInfo(int iconIndex, int iconPositionInConfig, int iconsForWin, int[] remainWinReelNumbers)
            {
                IconIndex = iconIndex;
                IconPositionInConfig = iconPositionInConfig;
                IconsForWin = iconsForWin;
                RemainWinReelNumbers = remainWinReelNumbers;
            }
        }

        public class HighlightInfo
        {
            public readonly int IconIndex;
            public readonly int IconPositionInReelIcons;

            public HighlightInfo(int iconIndex, int iconPositionInReelIcons)
            {
                IconIndex = iconIndex;
                IconPositionInReelIcons = iconPositionInReelIcons;
            }
        }

        public class AccelerationInfo
        {
            /// <summary>
            /// This field is not readonly and the constructor does not set it, so it starts false
            /// and can be flipped later by any code holding this instance.
            /// </summary>
            public bool IsAcceleratedNow;
            public readonly Vector2D ReelSpeed;
            public readonly int AccelerateTime;
            public readonly int AccelerationDuration;
            public readonly SoundPlayerNode AccelerationSound;

            public AccelerationInfo(Vector2D reelSpeed, int accelerateTime, int accelerationDuration, SoundPlayerNode accelerationSound)
            {
                ReelSpeed = reelSpeed;
                AccelerateTime = accelerateTime;
                AccelerationDuration = accelerationDuration;
                AccelerationSound = accelerationSound;
            }
        }

        public class ReelInfo
        {
            public readonly int ReelNumber;
            public readonly IReadOnlyList<int> ReelIcons;
            public readonly Action BeginReelStopAction;
            public readonly Action ReelStopAction;
            public readonly int BeginReelStopDelay;
            public readonly int AfterReelStopDelay;
            public readonly bool IsAnticipatedInConfig;
            public readonly bool ShouldStop;
            public readonly SoundPlayerNode StopSound;

            /// <summary>
            /// Because of the optional parameters, a reel given only its number, icons, begin
            /// delay, anticipation flag and sound will stop (ShouldStop true), wait no extra time
            /// after stopping (AfterReelStopDelay 0) and run no callbacks (both actions null). The
            /// reelIcons array is kept by reference.
            /// </summary>
            public ReelInfo(int reelNumber, int[] reelIcons, int beginReelStopDelay, bool isAnticipatedInConfig, SoundPlayerNode stopSound, bool shouldStop = true, int afterReelStopDelay = 0, Action beginReelStopAction = null, Action reelStopAction = null)
            {
                ReelNumber = reelNumber;
                ReelIcons = reelIcons;
                BeginReelStopAction = beginReelStopAction;
                ReelStopAction = reelStopAction;
                BeginReelStopDelay = beginReelStopDelay;
                AfterReelStopDelay = afterReelStopDelay;
                IsAnticipatedInConfig = isAnticipatedInConfig;
                ShouldStop = shouldStop;
                StopSound = stopSound;
            }
        }

        public class BlinkIconInfo
        {
            public readonly int IconIndex;
            public readonly ControlNode IconSceneObject;
            public readonly SoundPlayerNode StopSound;

            public BlinkIconInfo(int iconIndex, ControlNode iconSceneObject, SoundPlayerNode stopSound)
            {
                IconIndex = iconIndex;
                IconSceneObject = iconSceneObject;
                StopSound = stopSound;
            }
        }
    }

    public static class ReelActionSourceExtensions
    {
        /// <summary>
        /// Returns true only when a BlinkIcon exists and it carries a stop sound. BlinkIcon is
        /// checked for null first, so a reel without one yields false instead of throwing.
        /// </summary>
        public static bool IsBlinkIconStopSoundPresent(this ReelStopAnimationInfo reelStopAnimationInfo)
        {
            return reelStopAnimationInfo.BlinkIcon != null && 
                reelStopAnimationInfo.BlinkIcon.StopSound != null;
        }
    }
}
