/*
 * Wraps a parsed Json.NET token as a message payload.
 */
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Messaging
{
    public class JsonPayload
    {
        public readonly JToken Token;

        public JsonPayload(JToken token)
        {
            Token = token;
        }
    }
}
