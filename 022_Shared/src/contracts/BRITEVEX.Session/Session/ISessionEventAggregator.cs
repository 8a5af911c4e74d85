/*
 * Publishes server session changes through a HistoricalEventSource typed with ServerSession.
 */
using Core.Events;
using SYDENOR.Common.Model;
using SYDENOR.Common.Session;

namespace BRITEVEX.Contracts.Session
{
    public interface ISessionEventAggregator
    {
        HistoricalEventSource<ServerSession> SessionChanged { get; }
    }
}
