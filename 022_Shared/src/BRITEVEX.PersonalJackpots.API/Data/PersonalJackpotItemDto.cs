/*
 * One jackpot as received: its type, prize pool, goods, and previous and current values.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class PersonalJackpotItemDto
    {
        public string type;
        public PrizePoolItemDto prizePool;
        public GoodsItemDto[] goods;
        public PersonalJackpotsType previousJackpotValue;
        public PersonalJackpotsType currentJackpotValue;
    }
}
