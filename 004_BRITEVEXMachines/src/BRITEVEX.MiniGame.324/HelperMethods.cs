/*
 * Scales each value as value / jackpot × totalbet, truncated; value 50, jackpot 100 and bet 2 give
 * 1.
 */
using System.Linq;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
  internal static class Helper
  {
    internal static int[] CalculateValues(this CommonResponse response)
    {
      return response.values.Select(p => (int) (p*1f/response.jackpot*response.totalbet)).ToArray();
    }
  }
}
