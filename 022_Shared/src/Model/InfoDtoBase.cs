/*
 * Shared rareness, count and total-count fields for package and card-type DTOs.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class InfoDtoBase
    {
        public int rareness;
        public int count;
        public int totalCount;
    }
}
