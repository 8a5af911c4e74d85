using System.Net.Http;
using System.Net.Http.Headers;

namespace Core.Http
{
    public class HttpRequest
    {
        public readonly HttpMethod Method;
        public readonly string Uri;
        public readonly string Query;

        public HttpRequest(HttpMethod method, string uri, object request = null, RequestPlacement requestPlacement = RequestPlacement.WebForms)
        {
            Method = method;

            if (method == HttpMethod.Get || requestPlacement == RequestPlacement.QueryString)
            {
                Uri = request == null ? uri : UriQueryBuilder.Build(uri, request, false);
                Query = string.Empty;
                return;
            }

            Uri = uri;
            if (request != null)
            {
                Query = UriQueryBuilder.Build(request, true);
            }
        }

        public virtual HttpContent GetContent()
        {
            var content = new ByteArrayContent(HttpUtil.GetRequestBytes(Query));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded")
                                          {
                                              CharSet = "utf-8"
                                          };
            return content;
        }
    }
}
