/*
 * Converts a raw spin result into the response that starts the multiply-win minigame. The minigame
 * pool size becomes the balance, the minigame id becomes the game type, and the restored icon
 * indexes become an int array. Missing indexes give an empty array, not null.
 */
using System;
using System.Linq;
using Core.Utils;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Networking.Providers
{
    public class NreMultiplyWinStartProvider : IProvider<NreSpinResult, MultiplyWinResponse>
    {
        public MultiplyWinResponse ConvertObject(NreSpinResult nreSpinResult)
        {
            var response = new MultiplyWinResponse();
            response.Balance = nreSpinResult.minigamePoolSize;
            response.GameType = nreSpinResult.minigameId;

            if (nreSpinResult.restoredIconsIndexes != null)
            {
                response.CardsArray = nreSpinResult.restoredIconsIndexes.Select(Convert.ToInt32).ToArray();
            }
            else
            {
                response.CardsArray = Array<int>.Empty;
            }
            
            return response;
        }
    }
}
