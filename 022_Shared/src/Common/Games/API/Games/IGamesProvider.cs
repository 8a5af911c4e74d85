/*
 * Exposes the current games repository and an event that passes the repository along when games
 * update.
 */
using System;
using BRITEVEX.Games.API.Games;

namespace BRITEVEX.Games.API.Games
{
    public interface IGamesProvider
    {
        IGamesRepository GamesRepository { get; }
        event Action<IGamesRepository> GamesUpdated; 
    }
}
