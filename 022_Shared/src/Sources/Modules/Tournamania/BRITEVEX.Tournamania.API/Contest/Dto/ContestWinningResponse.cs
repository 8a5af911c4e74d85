/*
 * Lists a user's light contest history items. The list starts empty, and Empty is one shared
 * default instance.
 */
using Core.Utils;
using System.Collections.Generic;


namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestWinningResponse
    {
        public static readonly ContestWinningResponse Empty = new ContestWinningResponse();

        public long userId;
        public List<HistoryItemLight> historyItemsLight = new List<HistoryItemLight>(0);
    }
}
