/*
 * Contract for delivering a batch of formatted event models asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EventStreaming
{
    public interface IEventSender
    {
        Task SendEvents(IEnumerable<EventModel> events);
    }
}
