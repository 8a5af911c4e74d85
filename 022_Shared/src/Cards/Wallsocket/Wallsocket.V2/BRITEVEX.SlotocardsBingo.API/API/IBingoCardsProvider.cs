/*
 * Exposes the bingo card infos as a read-only collection.
 */
using System.Collections.Generic;
using BRITEVEX.SlotoCardsBingo.API.Model;

namespace BRITEVEX.SlotoCardsBingo.API
{
    public interface IBingoCardsProvider
    {
        IReadOnlyCollection<BingoCardInfo> BingoCards { get; }
    }
}
