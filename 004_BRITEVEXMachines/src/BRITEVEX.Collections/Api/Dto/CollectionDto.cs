/*
 * Carries a collection id with its icons and positions as integer arrays.
 */
namespace BRITEVEX.Collections.Api.Dto
{
    public class CollectionDto
    {
        public string id;
        public int[] icons;
        public int[] positions;
    }
}
