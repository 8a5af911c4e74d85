/*
 * Bundles a status, collections and rewards; collections starts as an empty list and rewards
 * starts null.
 */
using System.Collections.Generic;

namespace BRITEVEX.Collections.Api.Dto
{
    public class CollectionsSetDto
    {
        public string status;
        public List<CollectionDto> collections = new List<CollectionDto>();
        public List<CollectionRewardDto> rewards;
    }
}
