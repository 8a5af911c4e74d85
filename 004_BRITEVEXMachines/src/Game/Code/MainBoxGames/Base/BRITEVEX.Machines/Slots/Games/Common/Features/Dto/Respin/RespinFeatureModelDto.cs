/*
 * Describes a respin: the respin count plus three arrays of reel indices for stuck reels, reels
 * that do not start and reels that do not stop.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Respin
{
	public class RespinFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly int RespinCount;
		public readonly int[] StickedReels;
		public readonly int[] NonStartReels;
		public readonly int[] NonStopReels;

		public RespinFeatureModelDto(int respinCount, int[] stickedReels, int[] nonStartReels, int[] nonStopReels)
		{
			RespinCount = respinCount;
			StickedReels = stickedReels;
			NonStartReels = nonStartReels;
			NonStopReels = nonStopReels;
		}
	}

}
