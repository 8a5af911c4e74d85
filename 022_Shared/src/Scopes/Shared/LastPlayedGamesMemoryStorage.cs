/*
 * Keeps in memory the last game id played in each arena room. Each launch source is first
 * normalized: lobby sources are kept, and later sources are derived from the game. Only the three
 * lobby sources map to a room. A MachinePlaylist launch clears every room instead of saving.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Settings
{
	public class LastPlayedGamesMemoryStorage : ILastPlayedGamesStorage
	{
		/// <summary>
		/// Returned both for rooms never saved and for rooms cleared by ResetSavedGames, so callers
		/// cannot tell the two apart.
		/// </summary>
		private const int AbsentValue = -1;

		private readonly Dictionary<ArenaRoom, int> _lastPlayedGamesInRooms = new Dictionary<ArenaRoom, int>();

		public void SaveLastPlayedGame(ArenaRoom room, int gameId)
		{
			_lastPlayedGamesInRooms[room] = gameId;
		}

		public void SaveLastPlayedGame(GameLaunchSource launchSource, GameModel game)
		{
			var validLaunchSource = GetValidLaunchSource(launchSource, game);

			ArenaRoom arenaRoom;
			if (TryGetRoomByLaunchSource(validLaunchSource, out arenaRoom))
			{
				SaveLastPlayedGame(arenaRoom, game.GameId);
			}

			if (validLaunchSource == GameLaunchSource.MachinePlaylist)
			{
				// MachinePlaylist maps to no room, so nothing was saved above; every stored room
				// is cleared instead.
				ResetSavedGames();
			}
		}

		public int GetGameInRoom(ArenaRoom room)
		{
			int gameId;
			if (_lastPlayedGamesInRooms.TryGetValue(room, out gameId))
			{
				return gameId;
			}
			return AbsentValue;
		}

		public int GetGameInRoom(GameLaunchSource launchSource)
		{
			ArenaRoom arenaRoom;
			if (TryGetRoomByLaunchSource(launchSource, out arenaRoom))
			{
				return GetGameInRoom(arenaRoom);
			}
			return AbsentValue;
		}

		public void ResetSavedGames()
		{
			// The loop writes through a copy of the keys. Rooms keep their entries, set to
			// AbsentValue.
			var keys = _lastPlayedGamesInRooms.Keys.ToArray();
			foreach (var key in keys)
			{
				_lastPlayedGamesInRooms[key] = AbsentValue;
			}
		}

		private static bool TryGetRoomByLaunchSource(GameLaunchSource launchSource, out ArenaRoom arenaRoom)
		{
			switch (launchSource)
			{
				case GameLaunchSource.LobbyDefaultRoom:
					arenaRoom = ArenaRoom.Default;
					return true;

				case GameLaunchSource.LobbyClassicsRoom:
					arenaRoom = ArenaRoom.Classic;
					return true;

				case GameLaunchSource.LobbyFavoritesRoom:
					arenaRoom = ArenaRoom.Favorites;
					return true;
			}

			arenaRoom = ArenaRoom.Default;
			return false;
		}

		private static GameLaunchSource GetValidLaunchSource(GameLaunchSource launchSource, GameModel game)
		{
			// Relies on enum order: sources at or below LobbyFavoritesRoom pass through unchanged.
			// For example, a later source for a classic-room game outside any playlist becomes
			// LobbyClassicsRoom and is saved under ArenaRoom.Classic.
			if (launchSource <= GameLaunchSource.LobbyFavoritesRoom)
				return launchSource;

			return GetValidLaunchSourceByGame(game);
		}

		private static GameLaunchSource GetValidLaunchSourceByGame(GameModel game)
		{
			if (game.IsPartOfMachinePlaylist)
				return GameLaunchSource.MachinePlaylist;

			if (!game.IsClassicRoom)
				return GameLaunchSource.LobbyDefaultRoom;

			return GameLaunchSource.LobbyClassicsRoom;
		}
	}
}
