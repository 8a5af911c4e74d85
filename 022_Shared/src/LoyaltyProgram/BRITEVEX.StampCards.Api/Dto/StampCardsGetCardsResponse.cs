/*
 * cards defaults to an empty array rather than null unless something assigns it.
 */
namespace BRITEVEX.StampCards.Api.Dto
{
    public class StampCardsGetCardsResponse
    {
        public StampCardDto[] cards = new StampCardDto[0];
    }
}
