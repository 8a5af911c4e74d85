using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    /// <summary>Thrown by the art engine when a machine's animation data names something it can't find or run.</summary>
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
