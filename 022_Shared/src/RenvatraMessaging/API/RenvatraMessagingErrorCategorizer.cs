/*
 * Sorts messaging errors into unauthorized and other. A 401 response to the WebSocket handshake
 * becomes a MessagingUnauthorizedException carrying the request's session id, flagged true, and
 * anything else passes through unchanged, flagged false.
 */
using System.Net;
using Messaging;
using WebSockets;

namespace BRITEVEX.Messaging
{
    public class RenvatraMessagingErrorCategorizer : IErrorRecognizer
    {
        public CategorizeResult Categorize(MessagingException messagingException)
        {
            var webSocketHandShakeException = messagingException.InnerException as WebSocketHandshakeException;
            // All four checks are needed: the inner exception must be a handshake failure that got
            // a response, and only after ResponseInfo is known to be non-null is its status code
            // read.
            if (webSocketHandShakeException != null
                && webSocketHandShakeException.OccuredOn == WebSocketHandshakeException.When.ResponseReceived
                && webSocketHandShakeException.ResponseInfo != null
                && webSocketHandShakeException.ResponseInfo.StatusCode == HttpStatusCode.Unauthorized)
            {
                var sessionId = webSocketHandShakeException.Request.Headers["sessionId"];
                var unauthorizedException = new MessagingUnauthorizedException("Handshake failed: Unauthorized", messagingException)
                {
                    SessionId = sessionId
                };
                return new CategorizeResult(unauthorizedException, true);
            }

            return new CategorizeResult(messagingException, false);
        }
    }
}
