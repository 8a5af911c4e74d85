/*
 * Implements IEventSender with a SendEvents that accepts any sequence of events and completes
 * without reading or sending them.
 */
namespace BRITEVEX.Arena.Init
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;

    using EventStreaming;

    internal class EventSenderMock : IEventSender
    {
        #region Public Methods and Operators

        public async Task SendEvents(IEnumerable<EventModel> events)
        {
        }

        #endregion
    }
}
