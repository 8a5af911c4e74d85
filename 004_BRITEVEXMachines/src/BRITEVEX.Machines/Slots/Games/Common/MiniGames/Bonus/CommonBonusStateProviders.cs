/*
 * Treats a bonus response as the start of a new game when both its icons and userChoices are null.
 */
using SM.MinigameCore.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class CommonBonusStateStartPredicate : IMiniGameStatePredicate<BRITEVEX.GameNRE.Model.CommonResponse>
    {
        public bool Evaluate(BRITEVEX.GameNRE.Model.CommonResponse response)
        {
            return response.icons == null && response.userChoices == null;
        }
    }
}
