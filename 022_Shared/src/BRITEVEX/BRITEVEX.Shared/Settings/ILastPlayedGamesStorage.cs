/*
 * Stores last played games. One overload saves a game id per arena room and GetGameInRoom returns
 * an int id for a room; the other saves by launch source and game model, and ResetSavedGames
 * resets what is saved.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Settings
{
    public interface ILastPlayedGamesStorage
    {
        void SaveLastPlayedGame(ArenaRoom room, int gameId);
        void SaveLastPlayedGame(GameLaunchSource launchSource, GameModel game);
        int GetGameInRoom(ArenaRoom room);
        void ResetSavedGames();
    }
}
