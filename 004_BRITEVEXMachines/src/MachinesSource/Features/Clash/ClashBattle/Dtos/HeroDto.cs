/*
 * Holds one hero's icon position info, its progressive id and its prize value, all read-only after
 * construction.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos
{
    public class HeroDto
    {
        public readonly ReelLinePositionIconInfo Icon;
        public readonly int ProgressId;
        public readonly double PrizeValue;

        public HeroDto(ReelLinePositionIconInfo icon, int progressId, double prizeValue)
        {
            Icon = icon;
            ProgressId = progressId;
            PrizeValue = prizeValue;
        }
    }
}
