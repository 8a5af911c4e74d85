using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class HttpErrorEvent : EventBase
    {
        //<msg_short>API_SERVER_ERRORS</msg_short>
        //<msg_full>Client sends post request to server but receives wrong response:
        //such as its not modified response, that is equal to HTTP code 304, or
        //element with ‘error code’ is found in json response.</msg_full>
        public const string msg_short = "API_SERVER_ERRORS";

        public string request_url; //<name>Request URL</name>

        public string request_post; //<name>Request POST</name>

        public string response; //<name>Response</name>

        public string response_code; //<name>Response Code</name>

        public string http_error_reason; //<name>Http error reason</name>

        public string host; //<name>Host</name>

        public HttpErrorEvent(object requestUrl, object requestPost, object response, object httpResponseCode, object httpErrorReason, object host) : base(msg_short){
            request_url = requestUrl != null ? requestUrl.ToString() : null;
            request_post = requestPost != null ? requestPost.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            response_code = httpResponseCode != null ? httpResponseCode.ToString() : null;
            http_error_reason = httpErrorReason != null ? httpErrorReason.ToString() : null;
            this.host = host != null ? host.ToString() : null;
        }
    }
}
