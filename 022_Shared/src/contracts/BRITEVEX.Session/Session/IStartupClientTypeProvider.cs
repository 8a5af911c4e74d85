/*
 * Exposes the client type captured at startup, a separate member from IClientTypeProvider.Current.
 */
using SYDENOR.Common.Model;

namespace BRITEVEX.Contracts.Session
{
    public interface IStartupClientTypeProvider
    {
        ClientType StartupClientType { get; }
    }
}
