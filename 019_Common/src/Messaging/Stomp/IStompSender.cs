using System.Threading;
using System.Threading.Tasks;

namespace Messaging.Stomp
{
    public interface IStompSender
    {
        Task Send(string destination, string body, CancellationToken cancellationToken);
    }
}
