/*
 * Holds a user's total prize won, count of contests won and full history items. The list starts
 * empty, and Empty is one shared instance.
 */
using Core.Utils;
using System.Collections.Generic;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestWinningsResponse
    {
        public static readonly ContestWinningsResponse Empty = new ContestWinningsResponse();

        public double totalPrizeWon;

        public int totalContestWon;

        public long userId;
        public List<HistoryItem> historyItems = new List<HistoryItem>(0);
    }
}
