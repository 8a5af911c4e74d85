/*
 * Adapts calls to IGameApi. One overload starts a bonus game as not restored. Another maps a
 * client SpinCheat to the server SpinCheat before requesting the mini-game win.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Networking.API
{
    public static class GameApiExtensions
    {
        public static Task<CommonResponse> StartBonusGame(this IGameApi gameApi, int gameSubTypeId, int userChoice)
        {
            return gameApi.StartBonusGame(gameSubTypeId, false, userChoice);
        }
    
        public static Task<SpinMiniGameWinResponse> SpinMiniGameWin(this IGameApi gameApi, int gameSubTypeId,
            SYDENOR.Common.Model.Game.SpinCheat cheat, int choose)
        {
            return gameApi.SpinMiniGameWin(gameSubTypeId, cheat.ToServerCheat(), choose);
        }

        /// <summary>
        /// Matches by name. It walks the client enum's names, finds one whose value equals cheat,
        /// and parses that name into the server enum. If no name matches, or the server enum lacks
        /// the name, it returns SpinCheat.None.
        /// </summary>
        public static SpinCheat ToServerCheat(this SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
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
