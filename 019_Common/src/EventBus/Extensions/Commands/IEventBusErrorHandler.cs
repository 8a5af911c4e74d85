/*
 * Handles one error object asynchronously.
 */
using System.Threading.Tasks;

namespace EventBus.Extensions.Commands
{
    public interface IEventBusErrorHandler
    {
        Task Execute(object error);
    }
}
