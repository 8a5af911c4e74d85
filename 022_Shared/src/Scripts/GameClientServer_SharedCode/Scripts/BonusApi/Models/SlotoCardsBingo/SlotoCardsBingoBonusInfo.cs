/*
 * Bingo bonus payload: a board id plus a SlotoCardsBingoCombination.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoCardsBingo
{
    public class SlotoCardsBingoBonusInfo : BonusInfoBase
    {
        public string boardId;
        public SlotoCardsBingoCombination combination;
    }
}
