/*
 * Returns the protocol version as a string.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ProtocolVersionProvider
{
    public interface IProtocolVersionSource
    {
        string GetProtocolVersion();
    }
}
