/*
 * Carries STOMP connect inputs: transport connect data, host, extra headers and destinations, with
 * null collections defaulting to empty ones.
 */
using System.Collections.Generic;

namespace Messaging.Stomp
{
    public sealed class StompConnectData<TTransportConnectData>
    {
        public StompConnectData(TTransportConnectData transportConnectData, string host,
            IDictionary<string, string> headers = null, IEnumerable<string> destinations = null)
        {
            TransportConnectData = transportConnectData;
            Host = host;
            Headers = headers ?? new Dictionary<string, string>();
            // The destinations are copied into a new list, so later changes to the caller's
            // sequence are not seen; a passed headers dictionary is stored as is.
            Destinations = destinations == null ? new List<string>() : new List<string>(destinations);
        }

        public TTransportConnectData TransportConnectData { get; }

        public string Host { get; }

        public IDictionary<string, string> Headers { get; }

        public IReadOnlyList<string> Destinations { get; }
    }
}
