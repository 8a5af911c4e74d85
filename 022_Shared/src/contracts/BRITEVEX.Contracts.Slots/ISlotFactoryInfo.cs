/*
 * Reports whether a slot factory supports the game with the given int id.
 */
namespace BRITEVEX.Contracts.Slots
{
    public interface ISlotFactoryInfo
    {
        bool IsSupported(int gameId);
    }
}
