/*
 * Pairs an ace mini-game id with its short info; CardModel keeps a list of these and matches them
 * by GameId when removing.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGameShortModel
    {
        /// <summary>
        /// Empty pairs an empty id with the info sentinel, so GameInfo is not null on it.
        /// </summary>
        public static readonly AceMiniGameShortModel Empty =
            new AceMiniGameShortModel(string.Empty, AceMiniGameShortInfoModel.Empty);
        
        public readonly string GameId;
        
        public readonly AceMiniGameShortInfoModel GameInfo;
        
        public AceMiniGameShortModel(string gameId, AceMiniGameShortInfoModel gameInfo)
        {
            GameId = gameId;
            GameInfo = gameInfo;
        }
    }
}
