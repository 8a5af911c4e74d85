/*
 * HTTP request with a prebuilt byte body and a media type; a null body is stored as an empty
 * array.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Core.Http;

namespace ApiCommunication.Network
{
    public class JsonHttpRequest : HttpRequest
    {
        private readonly byte[] _body;
        private readonly string _mediaType;

        public JsonHttpRequest(Core.Http.HttpMethod method, string uri, byte[] body, string mediaType)
            : base(method, uri)
        {
            _body = body ?? new byte[0];
            _mediaType = mediaType;
        }

        public override HttpContent GetContent()
        {
            var content = new ByteArrayContent(_body);
            // The utf-8 charset matches the UTF-8 encoding ApiRequestManager uses for these
            // bodies. Each call creates new content over the same bytes.
            content.Headers.ContentType = new MediaTypeHeaderValue(_mediaType) { CharSet = "utf-8" };
            return content;
        }
    }
}
