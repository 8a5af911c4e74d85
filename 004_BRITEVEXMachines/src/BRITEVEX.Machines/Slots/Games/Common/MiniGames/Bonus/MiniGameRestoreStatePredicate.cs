/*
 * Reports a restored bonus game only when the response's additional values contain
 * IS_BONUS_GAME_RESTORED set to true. If there are no additional values, it returns false.
 */
using BRITEVEX.GameNRE.Model;
using SM.MinigameCore.Contracts;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus
{
    public class MiniGameRestoreStatePredicate : IMiniGameStatePredicate<CommonResponse>
    {
        public bool Evaluate(CommonResponse response)
        {
            var isRestored = false;
            if (response.additionalValues != null)
            {
                // The key is checked before the value is read, so a missing key gives false.
                isRestored = response.additionalValues.ContainsKey("IS_BONUS_GAME_RESTORED")
                             && response.GetAdditionalValue<bool>("IS_BONUS_GAME_RESTORED");
            }

            return isRestored;
        }
    }
}
