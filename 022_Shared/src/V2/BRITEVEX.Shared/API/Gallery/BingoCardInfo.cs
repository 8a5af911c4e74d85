/*
 * Immutable pairing of a card id with its bingo status, both fixed at construction.
 */
namespace BRITEVEX.SlotoCardsBingo.API.Model
{
    public class BingoCardInfo
    {
        public BingoCardInfo(int cardId, BingoCardStatus status)
        {
            CardId = cardId;
            Status = status;
        }
        
        public int CardId { get; }
        
        public BingoCardStatus Status { get; }
    }
}
