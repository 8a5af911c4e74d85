using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    /// <summary>Sends a JSON body to a destination as a STOMP SEND frame.</summary>
    public sealed class StompOverWebSocketsSender : IStompSender
    {
        private const string ContentType = "application/json";

        private readonly IStompOverWebSocketsConnection _connection;

        public StompOverWebSocketsSender(IStompOverWebSocketsConnection connection)
        {
            _connection = connection;
        }

        public Task Send(string destination, string body, CancellationToken cancellationToken)
        {
            return _connection.Send(StompFrame.Send(destination, body, ContentType), cancellationToken);
        }
    }
}
