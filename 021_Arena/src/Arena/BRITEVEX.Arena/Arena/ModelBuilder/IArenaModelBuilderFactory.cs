/*
 * Picks an arena model builder for a given room and navigation type.
 */
namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    using BRITEVEX.Contracts.Arena;

    public interface IArenaModelBuilderFactory
    {
        IArenaModelBuilder GetArenaModelBuilderForRoom(ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType);
    }
}
