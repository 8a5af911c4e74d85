/*
 * Exposes the current client type as a read-only value.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.Contracts.Session
{
    public interface IClientTypeProvider
    {
        ClientType Current { get; }
    }
}
