/*
 * Immutable data carrying a game id, a merits resource id and whether merits data should be
 * published, all set once at construction.
 */
namespace BRITEVEX.EventBusExtensions.Params.Merits {
    public class MeritsDataDto {
        public readonly int GameId;
        public readonly int MeritsResourceId;
        public readonly bool PublishMeritsData;

        public MeritsDataDto(int gameId, int meritsResourceId, bool publishMeritsData) {
            GameId = gameId;
            MeritsResourceId = meritsResourceId;
            PublishMeritsData = publishMeritsData;
        }
    }
}
