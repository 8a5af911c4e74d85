/*
 * Pick game item kinds with values 0 to 10; Unknown is the zero default.
 */
namespace BRITEVEX.PickGame.API.Enum
{
    public enum PickGameItemType
    {
        Unknown,
        Empty,
        SmallPrize,
        GrandPrize,
        Available,
        Gems,
        SlotoCards,
        Milestone,
        MilestoneUpgrade,
        LastPrize,
        JackpotSymbol
    }
}
