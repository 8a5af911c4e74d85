/*
 * List of short ace game entries; it starts as an empty array, not null.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGameListDto
    {
        public AceMiniGameShortDto[] games = Array<AceMiniGameShortDto>.Empty;
    }
}
