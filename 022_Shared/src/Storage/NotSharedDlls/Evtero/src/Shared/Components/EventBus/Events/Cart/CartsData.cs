/*
 * Immutable payload holding a holder id string plus a game id and a resource id, each assigned
 * once in the constructor.
 */
namespace BRITEVEX.Shared.EventBus.Events.Carts
{
    public class CartsData
    {
        public readonly string HolderId;
        public readonly int GameId;
        public readonly int ResourceId;

        public CartsData(string holderId, int gameId, int resourceId)
        {
            HolderId = holderId;
            GameId = gameId;
            ResourceId = resourceId;
        }
    }
}
