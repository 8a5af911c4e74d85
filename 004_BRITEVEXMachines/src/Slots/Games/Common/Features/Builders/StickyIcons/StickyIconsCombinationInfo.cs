/*
 * Pairs one reel-line icon position with a flag telling whether it lies in a winning combination.
 * Both fields are public and writable, and the constructor sets them.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons
{
    public class StickyIconsCombinationInfo
    {
        public ReelLinePositionIconInfo ReelLinePositionIconInfo;
        public bool IsInWinline;

        public StickyIconsCombinationInfo(ReelLinePositionIconInfo reelLinePositionIconInfo, bool isInWinline)
        {
            this.ReelLinePositionIconInfo = reelLinePositionIconInfo;
            this.IsInWinline = isInWinline;
        }
    }
}
