/*
 * Small immutable struct pairing a reel index with an icon id; its default value has both set to
 * zero.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public struct ReelIconInfo
    {
        public readonly int ReelIndex;
        public readonly int IconId;

        public ReelIconInfo(int reelIndex, int iconId)
        {
            ReelIndex = reelIndex;
            IconId = iconId;
        }
    }
}
