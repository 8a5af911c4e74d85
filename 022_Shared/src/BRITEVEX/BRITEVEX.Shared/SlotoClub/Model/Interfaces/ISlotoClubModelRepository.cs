namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubModelRepository : ISlotoClubDataModel, ISlotoClubMessageModel, ISlotoClubArenaModel
    {
        bool IsEmpty { get; }

        // other version's names: the club points goal is the threshold to reach,
        // the spins rewarded are counted against the Spin rule's threshold (spinsCountConfig)
        double GoalValue => Threshold;

        int RewardSpinsCount => (int) (GetArenaRuleByType(SlotoClubArenaRulesType.Spin)?.Threshold ?? 0);
    }
}
