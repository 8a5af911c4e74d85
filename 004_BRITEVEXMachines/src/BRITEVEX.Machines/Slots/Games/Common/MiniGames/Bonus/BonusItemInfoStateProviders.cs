/*
 * Treats a bonus response as a new bonus round when it has neither restoring items nor picked
 * items.
 */
using BRITEVEX.GameNRE.Model;
using SM.MinigameCore.Contracts;

using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class BonusItemInfoStateStartPredicate : IMiniGameStatePredicate<CommonResponse>
    {
        public bool Evaluate(CommonResponse response)
        {
            return response.bonusItemInfo.restoringItems.IsNullOrEmpty()
                   && response.bonusItemInfo.pickedItems.IsNullOrEmpty();
        }
    }
}
