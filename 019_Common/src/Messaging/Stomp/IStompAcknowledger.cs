using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    public interface IStompAcknowledger
    {
        /// <summary>Acknowledges the message to the server; false when it could not be sent.</summary>
        Task<bool> Acknowledge(StompMessageFrame frame, CancellationToken cancellationToken);
    }
}
