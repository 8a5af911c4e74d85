/*
 * Exception type for art-engine failures such as missing resources and parse errors, with an
 * optional inner exception.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class ArtEngineException : Exception
    {
        public ArtEngineException(string message) : base(message)
        {
        }

        public ArtEngineException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
