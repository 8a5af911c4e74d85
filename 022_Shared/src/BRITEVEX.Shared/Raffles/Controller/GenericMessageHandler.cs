/*
 * Abstract base for handlers that asynchronously process one typed message payload.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Raffles.API;

namespace BRITEVEX.Shared.Raffles.Controller
{
    public abstract class GenericMessageHandler<TMessage>
    {
        public abstract Task HandleMessage(TMessage message);
    }
}
