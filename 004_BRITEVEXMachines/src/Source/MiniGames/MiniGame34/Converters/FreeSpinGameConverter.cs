/*
 * Converts a star pick into a FreeSpinGameDto. A closed bonus reveals the whole board, with the
 * chosen star forced to FreeSpins and given levelAmount. Otherwise only icons[0] describes the
 * current pick.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class FreeSpinGameConverter : ServerConverter<FreeSpinGameDto>
    {
        public override FreeSpinGameDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
        {
            var result = new FreeSpinGameDto() { Star = response.userSelection };
            if (response.bonusState == "CLOSED")
            {
                result.Last = true;
                result.Icons = response.icons;
                result.Types = new StarType[response.icons.Length];
                // On the revealed board, a positive icon means FreeSpins and anything else means
                // Picks.
                for (int i = 0; i < response.icons.Length; i++)
                {
                    if (response.icons[i] > 0)
                        result.Types[i] = StarType.FreeSpins;
                    else
                        result.Types[i] = StarType.Picks;
                    
                }
                // Whatever the board says, the chosen star is overwritten so the final pick
                // reports free spins worth levelAmount.
                result.Types[result.Star] = StarType.FreeSpins;
                result.Type = StarType.FreeSpins;
                result.Icons[result.Star] = (int)response.levelAmount;
                result.Amount = (int)response.levelAmount;
            }
            else
            {
                // In an open bonus the sign of icons[0] gives the type and its magnitude gives the
                // amount: -3 becomes Picks with Amount 3.
                if (response.icons[0] > 0)
                {
                    result.Type = StarType.FreeSpins;
                }
                else
                {
                    result.Type = StarType.Picks;
                }
                result.Amount = Math.Abs(response.icons[0]);
                result.Star = response.userSelection;
            }

            return result;
        }
    }
}
