using System;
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
    
        /// <summary>
        /// The scatter mini game's click with the cheat in SYDENOR.Common's numbering (ScatterRequestCommand): the cheat is
        /// handed on by its name to the numbering IGameApi sends; a cheat the server's list has no name for is sent as none.
        /// </summary>
        public static Task<SpinMiniGameWinResponse> SpinMiniGameWin(this IGameApi gameApi, int gameSubTypeId,
            SYDENOR.Common.Model.Game.SpinCheat cheat, int choose)
        {
            return gameApi.SpinMiniGameWin(gameSubTypeId, cheat.ToServerCheat(), choose);
        }

        /// <summary>
        /// A cheat in SYDENOR.Common's numbering in the numbering IGameApi sends, by its name (the two enums number their
        /// members differently); a cheat the server's list has no name for is none.
        /// </summary>
        public static SpinCheat ToServerCheat(this SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            // a value can stand under several names (aliases): any of them the server's list knows will do
            var cheatType = typeof(SYDENOR.Common.Model.Game.SpinCheat);
            foreach (var name in Enum.GetNames(cheatType))
            {
                SpinCheat serverCheat;
                if (Equals(Enum.Parse(cheatType, name), cheat) && Enum.TryParse(name, out serverCheat))
                {
                    return serverCheat;
                }
            }

            return SpinCheat.None;
        }
    }
}
