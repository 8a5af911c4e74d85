/*
 * Pairs a created view of any type T with the reward string shown alongside it.
 */
namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public class LevelRushMilestoneViewResult<T>
    {
        public readonly T View;
        public readonly string Reward;

        public LevelRushMilestoneViewResult(T view, string reward)
        {
            View = view;
            Reward = reward;
        }
    }
}
