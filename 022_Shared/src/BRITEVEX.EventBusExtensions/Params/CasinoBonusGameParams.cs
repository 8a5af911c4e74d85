/*
 * Holds a string game id and an integer resource id; Create fills both in one call.
 */
namespace BRITEVEX.EventBusExtensions.Params {
    public class CasinoBonusGameParams {
        public string GameId;
        public int ResourceId;

        public static CasinoBonusGameParams Create(string gameId, int resourceId) {
            return new CasinoBonusGameParams() {
                GameId = gameId,
                ResourceId = resourceId
            };
        }
    }
}
