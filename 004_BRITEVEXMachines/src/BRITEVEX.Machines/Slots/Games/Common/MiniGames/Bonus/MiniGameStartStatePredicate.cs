/*
 * Treats a response as a new mini-game start when both its icons and values are null.
 */
using SM.MinigameCore.Contracts;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class MiniGameStartStatePredicate : IMiniGameStatePredicate<CommonResponse>
    {
        public bool Evaluate(CommonResponse response)
        {
            return response.icons == null && response.values == null;
        }
    }
}
