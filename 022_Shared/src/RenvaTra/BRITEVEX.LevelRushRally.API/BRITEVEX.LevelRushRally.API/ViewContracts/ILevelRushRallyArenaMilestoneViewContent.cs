/*
 * Empty interface with no members; any type can implement it.
 */
namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyArenaMilestoneViewContent
    {
    }
}
