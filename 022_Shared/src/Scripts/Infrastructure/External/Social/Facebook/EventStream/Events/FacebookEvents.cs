/*
 * Stream event named FACEBOOK_ERROR that the exception decorators send, carrying the error type
 * name, the exception text, the call's source label and a request field, in that fixed order.
 */
using EventStreaming;

namespace BRITEVEX.Social.Facebook.Events
{
    internal class FacebookInternalErrorEvent : EventStreamEvent
    {
        public FacebookInternalErrorEvent(string errorCode, string errorDescription, string source, string request) : base("FACEBOOK_ERROR")
        {
            // Field keys are the names consumers read, so renaming one changes the streamed data.
            Fields = new[]
                     {
                         new System.Collections.Generic.KeyValuePair<string, string>("error_code", errorCode),
                         new System.Collections.Generic.KeyValuePair<string, string>("error_description", errorDescription),
                         new System.Collections.Generic.KeyValuePair<string, string>("source", source),
                         new System.Collections.Generic.KeyValuePair<string, string>("request", request)
                     }
                ;
        }
    }
}
