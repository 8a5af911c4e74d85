/*
 * Carries one clash battle result as both model and view dto, so the data builder can return it
 * unchanged for the view. The lists are exposed as IReadOnlyList, but the fields keep the caller's
 * List instances rather than copies.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos
{
    public class ClashBattleFeatureDto : IFeatureViewDto, IFeatureModelDto
    {
        public readonly IReadOnlyList<StackMonstersDto> MonstersFinishValues;
        public readonly IReadOnlyList<StackMonstersDto> MonstersUpdateValues;
        public readonly IReadOnlyList<HeroDto> HeroDtos;
        public readonly bool IsHeroAlive;

        public ClashBattleFeatureDto(List<StackMonstersDto> monstersFinishValues,
            List<StackMonstersDto> monstersUpdateValues,
            List<HeroDto> heroDtos, 
            bool isHeroAlive)
        {
            MonstersFinishValues = monstersFinishValues;
            MonstersUpdateValues = monstersUpdateValues;
            HeroDtos = heroDtos;
            IsHeroAlive = isHeroAlive;
        }
    }
}
