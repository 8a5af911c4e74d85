/*
 * Describes one monster stack. The change builder fills it with the trigger target id, checkpoint
 * value and trigger icon; the finish builder fills it with the progressive index, final progress
 * and a zero location.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos
{
    public class StackMonstersDto
    {
        public readonly int MonsterType;
        public readonly int MonstersAmount;
        public readonly double PrizePool;
        public readonly IIconLocation IconLocation;

        public StackMonstersDto(int monsterType, int monstersAmount, double prizePool, IIconLocation iconLocation)
        {
            MonsterType = monsterType;
            MonstersAmount = monstersAmount;
            PrizePool = prizePool;
            IconLocation = iconLocation;
        }
    }
}
