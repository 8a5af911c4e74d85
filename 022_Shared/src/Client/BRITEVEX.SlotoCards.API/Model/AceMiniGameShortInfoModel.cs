/*
 * Holds the card id an ace mini-game belongs to; the Empty sentinel uses card id 0.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGameShortInfoModel
    {
        public static readonly AceMiniGameShortInfoModel Empty = new AceMiniGameShortInfoModel(0);
        
        public readonly int CardId;
        
        public AceMiniGameShortInfoModel(int cardId)
        {
            CardId = cardId;
        }
    }
}
