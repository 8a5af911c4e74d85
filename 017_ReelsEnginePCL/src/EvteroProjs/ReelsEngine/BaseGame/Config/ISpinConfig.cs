/*
 * Declares read-only settings for one kind of spin: reel tables as jagged integer arrays, a
 * dictionary of such tables keyed by integer id, speed and direction arrays, integer timings, a
 * float blink duration with an iteration count, and an anticipation switch.
 */
using System.Collections.Generic;

namespace ReelsEngine.BaseGame.Config
{
    public interface ISpinConfig
    {
        int[][] SpinedReels { get; }
        Dictionary<int, int[][]> ReelsByFreeSpinModeId { get; }

        int SpinSpeed { get; }
        int[] SpinSpeedById { get; }
        bool UseAnticipation { get; }
        int[] Directions { get; }
        int AccelerationDuration { get; }
        int BounceDuration { get; }
        
        int SpinStartDelay { get; }
        int SpinStopDelay { get; }
        int ContinueDuration { get; }
        int NoWinDelay { get; }
        
        float BlinkDuration { get; }
        int BlinkIterations { get; }

        int[] SymbolReels { get; }
    }
}
