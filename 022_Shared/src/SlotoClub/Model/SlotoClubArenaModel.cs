/*
 * Keeps the arena rules built from the latest club DTO and lets callers look one up by type.
 * Lookups never return null: a type that is missing, or asked for before any data arrives, yields
 * a zero-reward rule.
 */
using System.Linq;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model
{
    public class SlotoClubArenaModel
    {
        private readonly SlotoClubArenaBuilder _slotoClubArenaBuilder;
        private SlotoClubArenaRule[] _clubRules;

        public SlotoClubArenaModel(SlotoClubArenaBuilder slotoClubArenaBuilder)
        {
            _slotoClubArenaBuilder = slotoClubArenaBuilder;
        }

        public void UpdateData(SlotoClubDataDto slotoClubDto)
        {
            // Each update replaces the whole array rather than merging with the previous one.
            _clubRules = _slotoClubArenaBuilder.BuildModelData(slotoClubDto);
        }

        public SlotoClubArenaRule[] GetClubArenaRules()
        {
            // Returns null until UpdateData has run.
            return _clubRules;
        }

        public SlotoClubArenaRule GetArenaRuleByRuleType(SlotoClubArenaRulesType type)
        {
            if (_clubRules != null)
            {
                // Returns the first rule with a matching type. With LevelUp, which can have
                // several rules, only the first is returned.
                return _clubRules.FirstOrDefault(r => r.Type == type) ?? new SlotoClubArenaRule(type, 0);
            }

            return new SlotoClubArenaRule(type, 0);
        }
    }
}
