/*
 * Immutable description of how one reel starts spinning. The outer type only wraps a ReelInfo,
 * which holds the reel number, speed, integer timing values, icon strip, start flag and two
 * optional callbacks that stay null unless given.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel
{
    public class ReelStartAnimationInfo
    {
        public readonly ReelInfo Reel;

        public ReelStartAnimationInfo(ReelInfo reel)
        {
            Reel = reel;
        }

        public class ReelInfo
        {
            public readonly int ReelNumber;
            public readonly Vector2D Speed;
            public readonly System.Action StartReelAction;
            public readonly System.Action AcceleratedReelAction;
            public readonly int AccelerationDuration;
            public readonly int ReelStartDelay;
            public readonly int AfterReelAcceleratedDelay;
            public readonly bool ShouldStart;
            /// <summary>
            /// The array reference is stored as passed, so later changes to it by the caller show
            /// through here.
            /// </summary>
            public readonly int[] ReelIcons;
            public readonly bool PlaySound;

            /// <summary>
            /// Alias of AfterReelAcceleratedDelay, which may already hold the continueDuration
            /// argument the constructor took in its place.
            /// </summary>
            public int ContinueDuration
            {
                get { return AfterReelAcceleratedDelay; }
            }

            public ReelInfo(int reelNumber, Vector2D speed, int accelerationDuration, int reelStartDelay, int[] reelIcons, bool shouldStart = true, int afterReelAcceleratedDelay = 0, System.Action startReelAction = null, System.Action acceleratedReelAction = null, bool playSound = true, int continueDuration = 0)
            {
                shouldStart = shouldStart && playSound;
                PlaySound = shouldStart;
                // A nonzero continueDuration replaces afterReelAcceleratedDelay, e.g.
                // afterReelAcceleratedDelay 100 and continueDuration 250 give 250, while
                // continueDuration 0 keeps 100.
                afterReelAcceleratedDelay = continueDuration != 0 ? continueDuration : afterReelAcceleratedDelay;
                ReelNumber = reelNumber;
                Speed = speed;
                StartReelAction = startReelAction;
                AcceleratedReelAction = acceleratedReelAction;
                AccelerationDuration = accelerationDuration;
                ReelStartDelay = reelStartDelay;
                ReelIcons = reelIcons;
                AfterReelAcceleratedDelay = afterReelAcceleratedDelay;
                ShouldStart = shouldStart;
            }
        }
    }
}
