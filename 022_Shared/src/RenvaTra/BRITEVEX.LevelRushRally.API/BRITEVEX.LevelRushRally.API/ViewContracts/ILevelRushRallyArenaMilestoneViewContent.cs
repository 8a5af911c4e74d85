namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    /// <summary>
    /// A milestone's content alone, without the arena's milestone frame: what the view factory's
    /// CreateMilestoneContentView makes. No file of the first commit implements it or names any of its members.
    /// </summary>
    public interface ILevelRushRallyArenaMilestoneViewContent
    {
    }
}
