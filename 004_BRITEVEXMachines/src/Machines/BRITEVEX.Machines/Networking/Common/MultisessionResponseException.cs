/*
 * Exception that carries the id of the game it was raised for, besides its message and an optional
 * inner exception.
 */
using System;

namespace BRITEVEX.Machines.Networking.Common
{
    public class MultisessionResponseException : Exception
    {
        public MultisessionResponseException(int gameId, string message, Exception innerException = null)
            : base(message, innerException)
        {
            GameId = gameId;
        }

        public int GameId { get; private set; }
    }
}
