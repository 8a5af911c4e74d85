/*
 * A group id with the prize pool updates that belong to it.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class PersonalJackpotsPrizePoolsDto
    {
        public string groupId;
        public PrizePoolUpdateItemDto[] prizePools;
    }
}
