/*
 * Receives protocol versions as a read-only map from string keys to ints.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ProtocolVersionProvider
{
    public interface IProtocolVersionTarget
    {
        void SetProtocolVersion(IReadOnlyDictionary<string, int> source);
    }
}
