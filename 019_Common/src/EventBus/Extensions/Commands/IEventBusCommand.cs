/*
 * A runnable unit that the proxy tags with an Id. Its Result is used when no completion event is
 * received.
 */
using System.Threading.Tasks;

namespace EventBus.Extensions.Commands
{
    public interface IEventBusCommand
    {
        bool RaiseEventOnComplete { get; set; }
        object Result { get; }
        string Id { get; set; }

        Task Execute(object payLoad);
    }
}
