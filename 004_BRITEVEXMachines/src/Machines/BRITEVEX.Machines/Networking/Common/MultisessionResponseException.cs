using System;

namespace BRITEVEX.Machines.Networking.Common
{
    /// <summary>
    /// The server answered a machine request of a game session that the player has gone on with elsewhere
    /// (another device or window): MachinesExecutionStrategies.ShowErrorOnMultisessionResponseException tells
    /// the player so and ends the request with its default result.
    /// </summary>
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
