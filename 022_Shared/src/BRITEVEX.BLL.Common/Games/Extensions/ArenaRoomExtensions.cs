/*
 * Maps an arena room to its lobby launch source: Classic and Favorites get their own sources,
 * while Default and any other room fall back to LobbyDefaultRoom.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Extensions
{
    public static class ArenaRoomExtensions
    {
        public static GameLaunchSource ToGameLaunchSource(this ArenaRoom room)
        {
            switch (room)
            {
                case ArenaRoom.Classic: return GameLaunchSource.LobbyClassicsRoom;
                case ArenaRoom.Favorites: return GameLaunchSource.LobbyFavoritesRoom;
                default: return GameLaunchSource.LobbyDefaultRoom;
            }
        }
    }
}
