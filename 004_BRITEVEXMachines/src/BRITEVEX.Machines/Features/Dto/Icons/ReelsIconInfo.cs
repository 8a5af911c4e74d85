/*
 * Pairs an icon index with the array of reel indexes it relates to; the array is stored without
 * copying.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public class ReelsIconInfo
    {
        public readonly int IconIndex;
        public readonly int[] ReelIndexes;

        public ReelsIconInfo(int iconIndex, int[] reelIndexes)
        {
            IconIndex = iconIndex;
            ReelIndexes = reelIndexes;
        }
    }
}
