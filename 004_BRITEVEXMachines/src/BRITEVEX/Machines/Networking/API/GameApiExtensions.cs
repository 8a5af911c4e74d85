using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Networking.API
{
    /// <summary>IGameApi's calls in the shorter form the art engine's bonus requests use.</summary>
    public static class GameApiExtensions
    {
        /// <summary>Starts the bonus game afresh (not a restored one) with the user's choice.</summary>
        public static Task<CommonResponse> StartBonusGame(this IGameApi gameApi, int gameSubTypeId, int userChoice)
        {
            return gameApi.StartBonusGame(gameSubTypeId, false, userChoice);
        }
    }
}
