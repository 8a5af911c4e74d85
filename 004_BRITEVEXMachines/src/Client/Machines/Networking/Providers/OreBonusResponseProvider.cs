/*
 * Maps an Ore bonus-game response onto CommonResponse, renaming the snake_case fields, marking the
 * result IsOld, and converting nested step history with the same method.
 */
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class OreBonusResponseProvider : IProvider<BonusGameResponse, CommonResponse>
    {
        public CommonResponse ConvertObject(BonusGameResponse obj)
        {
            var res = new CommonResponse
            {
                icons = obj.icons,
                userSelection = obj.user_selection,
                amount = obj.amount,
                levelAmount = obj.level_amount,
                totalWin = obj.win_amount,
                bonusUniqueId = obj.bonus_uid,
                bonusStateInt = obj.bonus_state,
                bonusRound = obj.bonus_round,
                bonusLevel = obj.bonus_level,
                totalbet = obj.total_bet,
                replayBonusAvailable = obj.replay_bonus,
                IsOld = true,
                multiplayer = obj.multiplier,
                winTypes = obj.winTypes,
                addInfo = obj.add_info,
                zIcons = obj.zIcons
            };

            if (obj.values != null)
            {
                // Each value is converted with Convert.ToInt32; a null list leaves res.values at
                // its default.
                res.values = obj.values.Select(System.Convert.ToInt32).ToArray();
            }

            if (obj.bonus_step_history != null)
            {
                // Recursive: each history entry is converted in full, including its own history,
                // so the depth follows the data.
                res.bonus_step_history = obj.bonus_step_history.Select<BonusGameResponse, CommonResponse>(ConvertObject).ToArray();
            }

            return res;
        }
    }
}
