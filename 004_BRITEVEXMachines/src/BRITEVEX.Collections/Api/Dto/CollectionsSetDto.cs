using System.Collections.Generic;

namespace BRITEVEX.Collections.Api.Dto
{
    /// <summary>
    /// A machine's collection set as the spin's EXTERNAL_COLLECTION trigger carries it (JSON): its status
    /// ("COMPLETED" once every collection of the set is full), its collections and the rewards it gave.
    /// </summary>
    public class CollectionsSetDto
    {
        public string status;
        public List<CollectionDto> collections = new List<CollectionDto>();
        public List<CollectionRewardDto> rewards;
    }
}
