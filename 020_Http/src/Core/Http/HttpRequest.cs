/*
 * Describes one outgoing request: the constructor fixes the method, target URI, encoding, content
 * type and retry flag, and turns the request object either into a query string on the URI or into
 * a form body that GetContent encodes.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Core.Http
{
    public class HttpRequest
    {
        public readonly HttpMethod Method;
        public readonly string Uri;
        public readonly string Query;
        public readonly Encoding Encoding;
        public readonly string ContentType;
        public readonly bool Retry;

        public HttpRequest(HttpMethod method, string uri, object request = null, RequestPlacement requestPlacement = RequestPlacement.WebForms,
                           Encoding encoding = null, string contentType = null, bool retry = false)
        {
            Method = method;
            Encoding = encoding ?? Encoding.UTF8;
            ContentType = contentType ?? "application/x-www-form-urlencoded";
            Retry = retry;

            // GET, or QueryString placement, puts the object into the URI and leaves Query empty,
            // so GetContent sends no bytes.
            if (method == HttpMethod.Get || requestPlacement == RequestPlacement.QueryString)
            {
                Uri = request == null ? uri : UriQueryBuilder.Build(uri, request, false);
                Query = string.Empty;
                return;
            }

            Uri = uri;
            // With no object, Query stays null, and GetContent treats null the same as empty.
            if (request != null)
            {
                Query = UriQueryBuilder.Build(request, true);
            }
        }

        public virtual HttpContent GetContent()
        {
            var content = new ByteArrayContent(string.IsNullOrEmpty(Query) ? new byte[0] : Encoding.GetBytes(Query));
            // CharSet comes from the encoding's web name, for example utf-8 for the default UTF8.
            content.Headers.ContentType = new MediaTypeHeaderValue(ContentType)
                                          {
                                              CharSet = Encoding.WebName
                                          };
            return content;
        }
    }
}
