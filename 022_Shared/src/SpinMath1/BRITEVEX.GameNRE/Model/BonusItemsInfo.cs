/*
 * Bonus pick state: picked, restoring and dimmed prize items, plus the pick amount.
 */
using BRITEVEX.GameNRE.Model.Data;

namespace BRITEVEX.GameNRE.Model
{
    public class BonusItemsInfo
    {
        public PrizeItem[] pickedItems;

        public PrizeItem[] restoringItems;

        public PrizeItem[] dimmedItems;

        public int pickAmount;
    }
}
