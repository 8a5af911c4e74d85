/*
 * Lists the free-spins amount awarded at each reel position, as an array of position and amount
 * pairs.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing
{
	/// <summary>
	/// Unlike most DTOs here, it implements no feature DTO interface.
	/// </summary>
	public class FreeSpinsPerPositionDto
	{
		public readonly FreeSpinsPerPositionInfo[] FreeSpinsPerPositionInfos;

		public FreeSpinsPerPositionDto(FreeSpinsPerPositionInfo[] freeSpinsPerPositionInfos)
		{
			FreeSpinsPerPositionInfos = freeSpinsPerPositionInfos;
		}
	}
	/// <summary>
	/// One pair: a position on the reels and the free spins awarded there.
	/// </summary>
	public class FreeSpinsPerPositionInfo
	{
		public readonly int PositionOnReels;
		public readonly int FreeSpinsAmount;

		public FreeSpinsPerPositionInfo(int positionOnReels, int freeSpinsAmount)
		{
			PositionOnReels = positionOnReels;
			FreeSpinsAmount = freeSpinsAmount;
		}
	}
}
