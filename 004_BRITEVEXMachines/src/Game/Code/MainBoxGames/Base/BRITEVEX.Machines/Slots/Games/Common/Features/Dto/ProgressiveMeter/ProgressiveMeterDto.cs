/*
 * Holds the state of a progressive meter for animation: previous, current and final progress,
 * meter size before and now, and how long the move lasts. A derived DTO adds the previous and
 * current prize pool values.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveMeter
{
	public class ProgressiveMeterDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly int PreviousProgress;
		public readonly int CurrentProgress;
		public readonly int FinalProgress;
		public readonly int ProgressSize;
		public readonly float ProgressMoveDuration;
		public readonly int PreviousProgressSize;

		/// <summary>
		/// Values are stored as given; no check keeps previous ≤ current ≤ final or progress within
		/// the size.
		/// </summary>
		public ProgressiveMeterDto(int previousProgress, int currentProgress, int finalProgress,
			int progressSize, float progressMoveDuration, int previousProgressSize)
		{
			PreviousProgress = previousProgress;
			CurrentProgress = currentProgress;
			FinalProgress = finalProgress;
			ProgressSize = progressSize;
			ProgressMoveDuration = progressMoveDuration;
			PreviousProgressSize = previousProgressSize;
		}
	}

	public class ProgressiveMeterWithPrizePoolDto : ProgressiveMeterDto
	{
		public readonly double CurrentPrizePool;
		public readonly double PreviousPrizePool;

		/// <summary>
		/// The parameter order differs from the field order: previousPrizePool comes before
		/// currentPrizePool, and previousProgressSize is last. Positional callers must follow this
		/// order exactly. finalProgressValue feeds the base FinalProgress.
		/// </summary>
		public ProgressiveMeterWithPrizePoolDto(int previousProgress, int currentProgress,
			int finalProgressValue, int progressSize, float progressMoveDuration,
			double previousPrizePool, double currentPrizePool, int previousProgressSize) :

			base(previousProgress, currentProgress, finalProgressValue, progressSize, progressMoveDuration, previousProgressSize)
		{
			CurrentPrizePool = currentPrizePool;
			PreviousPrizePool = previousPrizePool;
		}
	}
}
