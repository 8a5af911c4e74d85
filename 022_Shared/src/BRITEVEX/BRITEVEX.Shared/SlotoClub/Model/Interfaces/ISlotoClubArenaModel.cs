/*
 * Access to arena rules: all rules as an array, or one rule by type.
 */
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubArenaModel
    {
        SlotoClubArenaRule[] GetClubArenaRules();
        /// <summary>
        /// ISlotoClubModelRepository.RewardSpinsCount guards this lookup's result with ?., so a
        /// null result there turns into 0.
        /// </summary>
        SlotoClubArenaRule GetArenaRuleByType(SlotoClubArenaRulesType type);
    }
}
