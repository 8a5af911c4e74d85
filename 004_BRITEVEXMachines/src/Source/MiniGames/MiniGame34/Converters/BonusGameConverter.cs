/*
 * Converts a bonus-game pick response into a BonusGameDto. It sets game over from the bonus state,
 * picks the coin type from the level amount, and places each zIcons entry into SelectedItems at
 * its position.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class BonusGameConverter : ServerConverter<BonusGameDto>
    {
        public override BonusGameDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
        {
            var result = new BonusGameDto();
            result.UserSelection = response.userSelection;
            // Only an exact, case-sensitive match with "CLOSED" ends the game.
            result.IsGameOver = response.bonusState == "CLOSED";
            result.Icons = response.icons;
            result.LevelAmount = (long)response.levelAmount;
            // The test uses the truncated long, so a levelAmount of 0.5 becomes 0 and is typed as
            // a Multiplier.
            result.CoinType = result.LevelAmount > 0 ? BonusGameCoinType.Dollar : BonusGameCoinType.Multiplier;
            result.TotalWin = (long)response.amount;
            if (response.zIcons != null)
            {
                result.SelectedItems = new int[response.zIcons.Length];
                for (int i = 0; i < result.SelectedItems.Length; i++)
                {
                    // Each entry is a dictionary with boxed long values under "position" and
                    // "value". A position outside 0 to Length-1 throws, positions no entry names
                    // stay 0, and a repeated position keeps the last value.
                    var item = (Dictionary<string, object>)response.zIcons[i];
                    var position = (long)item["position"];
                    var value = (long)item["value"];
                    result.SelectedItems[position] = (int)value;
                }
            }



            return result;
        }
    }
}
