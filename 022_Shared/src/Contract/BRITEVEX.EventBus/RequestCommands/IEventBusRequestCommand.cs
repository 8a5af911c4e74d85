/*
 * Declares an async event bus request command, constrained to a fast-deserializable argument and a
 * fast-serializable response; Execute receives the whole CancellationTokenSource, so it can cancel
 * as well as observe.
 */
using System.Threading;
using System.Threading.Tasks;
using EventBus.Events;
using EventBus.Events.Data;

namespace BRITEVEX.EventBusExtensions.RequestCommands
{
    public interface IEventBusRequestCommand<TArg, TResponse>
    where TArg : IFastDeserializable
    where TResponse : IFastSerializable
    {
        Task<TResponse> Execute(TArg arg, CancellationTokenSource cancellationTokenSource);
    }
}
