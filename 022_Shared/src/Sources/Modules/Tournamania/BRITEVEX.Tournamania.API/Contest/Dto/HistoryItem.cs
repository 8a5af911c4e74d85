/*
 * Extends HistoryItemLight with the contest's game subtype ids.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class HistoryItem : HistoryItemLight
    {
        public int[] gameSubType;
    }
}
