/*
 * Sends a GET, a POST and a failing POST through HttpService, using a sequential throttler with
 * one slot, to LocalHttpServer. The server's handler echoes the query string and records the
 * request body. The tests show that anonymous-object fields go into the query for GET and into a
 * form body for POST, and that a server error turns into a failed response.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Core.Http;
using Xunit;
using HttpMethod = Core.Http.HttpMethod;

namespace Renvatra.Tests.Infrastructure
{
    public class HttpServiceTests
    {
        [Fact]
        public async Task A_request_is_sent_with_its_fields_and_a_server_error_comes_back_as_a_failed_response()
        {
            using (var server = new LocalHttpServer(new Dictionary<string, byte[]>()))
            using (var service = new HttpService(() => new HttpClient(), new HttpThrottler(HttpServiceMode.SequencialRequests, 1)))
            {
                string body = null;
                server.Handler = request =>
                {
                    // Returning null makes LocalHttpServer answer with status 500.
                    if (request.Url.AbsolutePath == "/fail") return null;
                    body = new System.IO.StreamReader(request.InputStream).ReadToEnd();
                    return "ok:" + request.Url.Query;
                };

                var get = await service.GetStringResponse(HttpMethod.Get, server.BaseUrl + "lobby", new { cmd = "get lobby", level = 3 });
                var post = await service.GetStringResponse(HttpMethod.Post, server.BaseUrl + "login", new { user = "a b", pass = "1&2" });
                var failed = await service.GetStringResponse(HttpMethod.Post, server.BaseUrl + "fail", new { user = "x" });

                // Note the two encodings: in the query a space becomes %20, while in the form body
                // a space becomes + and & becomes %26.
                Assert.Equal("ok:?cmd=get%20lobby&level=3", get.GetResult());
                Assert.Equal("ok:", post.GetResult());
                Assert.Equal("user=a+b&pass=1%262", body);
                Assert.True(failed.IsFailed);
                Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
                // GetResult on a failed response throws an HttpRequestException or a subtype of it
                // instead of returning text.
                Assert.ThrowsAny<HttpRequestException>(() => failed.GetResult());
            }
        }
    }
}
