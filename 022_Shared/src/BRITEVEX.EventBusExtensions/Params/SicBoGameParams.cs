/*
 * Holds a Sic Bo game's string id and integer resource id; Create sets both in one call.
 */
namespace BRITEVEX.EventBusExtensions.Params {
    public class SicBoGameParams {
        public string GameId;
        public int ResourceId;

        public static SicBoGameParams Create(string gameId, int resourceId) {
            return new SicBoGameParams() {
                GameId = gameId,
                ResourceId = resourceId
            };
        }
    }
}
