/*
 * Combines the data, message and arena models; both the data and message models extend
 * ISlotoClubModelBase, so its members are implemented once.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubModelRepository : ISlotoClubDataModel, ISlotoClubMessageModel, ISlotoClubArenaModel
    {
        bool IsEmpty { get; }

        /// <summary>
        /// These are default interface members, reachable only through an ISlotoClubModelRepository
        /// reference and not through the implementing class.
        /// </summary>
        double GoalValue => Threshold;

        /// <summary>
        /// With no Spin rule the lookup is null and the result is 0; a Spin rule whose Threshold is
        /// 50 gives 50.
        /// </summary>
        int RewardSpinsCount => (int) (GetArenaRuleByType(SlotoClubArenaRulesType.Spin)?.Threshold ?? 0);
    }
}
