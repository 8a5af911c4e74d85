/*
 * Builds one HeroDto for each hero icon in a spin response, pairing heroes with reset monster
 * progressives and prize values. Both sources are consumed together, one pair per hero in icon
 * order, so the stack and the list are state shared across CreateHeroDto calls. Heroes left over
 * after either source runs out get no monster.
 */
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Builders
{
    public class ClashBattleHeroDataBuilder
    {
        /// <summary>
        /// Progressives are ordered by TargetId descending before being stacked, so the order in
        /// which heroes receive them follows TargetId. Prize values are taken from the front of
        /// their list.
        /// </summary>
        internal List<HeroDto> CreateHeroDtoCollection(SpinResponseEx currentResponse, ClashFeatureContext context)
        {
            var heroIcons =
                currentResponse.Icons.Where(i => context.heroIcon.Contains(i.IconId))
                    .ToList();
            var resetedProgressives =
                ClashFeatureHelper.GetResetedMonsters(currentResponse, context.progressiveIds)
                .OrderByDescending(i => i.TargetId)
                .ToStack();
            var resetedPrizeValues =
                ClashFeatureHelper.GetResetedPrizeMonsterValues(currentResponse, context.resetProgressiveIdsForMultiplier)
                .ToList();

            return heroIcons.Select(icon => CreateHeroDto(icon, resetedProgressives, resetedPrizeValues)).ToList();  
        }

        /// <summary>
        /// A pair is consumed even when the progressive is not active, which leaves this hero with
        /// type -1 and prize 0 while the next hero takes the next pair.
        /// </summary>
        static HeroDto CreateHeroDto(ReelLinePositionIconInfo icon, Stack<NreFeaturesTrigger> resetedProgressives, IList<double> resetedPrizeValue)
        {
            var monsterType = -1;
            var monsterPrizeValue = 0d;

            if (resetedProgressives.Any() && resetedPrizeValue.Any())
            {
                var resetProgressive = resetedProgressives.Pop();
                var prizeValue = resetedPrizeValue[0];
                resetedPrizeValue.RemoveAt(0);
                
                if (IsActiveProgressive(resetProgressive))
                {
                    monsterType = resetProgressive.TargetId;
                    monsterPrizeValue = prizeValue;
                }
            }
            
            return new HeroDto(icon, monsterType, monsterPrizeValue);
        }

        /// <summary>
        /// A progressive is active when its first trigger value is an NreProgressReset whose
        /// progressResetFrom is positive; empty values or any other value type count as inactive.
        /// </summary>
        static bool IsActiveProgressive(NreFeaturesTrigger resetProgressive)
        {
            if (resetProgressive.Values.Any())
            {
                var reset = resetProgressive.Values.First() as NreProgressReset;
                if (reset != null)
                {
                    return reset.progressResetFrom > 0;
                }
            }
            return false;
        }
    }
}
