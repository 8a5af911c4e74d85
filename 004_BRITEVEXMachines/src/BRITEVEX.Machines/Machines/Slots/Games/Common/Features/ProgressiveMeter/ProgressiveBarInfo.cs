/*
 * One progress bar's state: progress before and after the spin, its total size, and whether the
 * bar is available.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter
{
    public class ProgressiveBarInfo
    {
        public readonly int PreviousProgress;
        public readonly int CurrentProgress;
        public readonly int ProgressSize;
        public readonly bool IsAvailable;

        public ProgressiveBarInfo(int previousProgress,
            int currentProgress,
            int progressSize,
            bool isAvailable)
        {
            PreviousProgress = previousProgress;
            CurrentProgress = currentProgress;
            ProgressSize = progressSize;
            IsAvailable = isAvailable;
        }
    }
}
