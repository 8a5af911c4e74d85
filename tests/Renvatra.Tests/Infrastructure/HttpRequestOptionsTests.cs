/*
 * Checks two HttpRequest options of HttpService. A content type makes a POST send its object as a
 * body under that type, and the retry flag makes the service send the request again after a
 * transport failure. Both tests use HttpThrottler.NullThrottler; the first talks to
 * LocalHttpServer and the second to a stub handler that fails only its first call.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using Xunit;
using HttpMethod = Core.Http.HttpMethod;

namespace Renvatra.Tests.Infrastructure
{
    public class HttpRequestOptionsTests
    {
        [Fact]
        public async Task A_request_with_a_content_type_sends_its_body_with_it()
        {
            using (var server = new LocalHttpServer(new Dictionary<string, byte[]>()))
            using (var service = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler))
            {
                string contentType = null;
                server.Handler = request => { contentType = request.ContentType; return "ok"; };

                // The object goes in the body with "application/json", and the server sees that
                // type with "; charset=utf-8" appended.
                var response = await service.GetStringResponse(new HttpRequest(HttpMethod.Post, server.BaseUrl + "crash", new { id = 7 },
                    RequestPlacement.Body, null, "application/json", true));

                Assert.Equal("ok", response.GetResult());
                Assert.Equal("application/json; charset=utf-8", contentType);
            }
        }

        [Fact]
        public async Task Only_a_request_with_retry_is_sent_again_after_a_failed_attempt()
        {
            var handler = new FailingOnceHandler();
            // Passing false for disposeHandler keeps the one handler instance, and its Calls
            // counter, alive across every HttpClient the factory creates.
            using (var service = new HttpService(() => new HttpClient(handler, false), HttpThrottler.NullThrottler))
            {
                var plain = await service.GetStringResponse(new HttpRequest(HttpMethod.Get, "http://127.0.0.1/a"));
                // The counter is reset so that it counts only the retried request: attempt 1
                // throws and attempt 2 succeeds, which gives 2.
                handler.Calls = 0;
                var retried = await service.GetStringResponse(new HttpRequest(HttpMethod.Get, "http://127.0.0.1/a", retry: true));

                // Without retry, the single failure comes back as a failed response rather than an
                // exception.
                Assert.True(plain.IsFailed);
                Assert.Equal("second", retried.GetResult());
                Assert.Equal(2, handler.Calls);
            }
        }

        private class FailingOnceHandler : HttpMessageHandler
        {
            public int Calls;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The pre-increment makes only the very first call throw.
                if (++Calls == 1) throw new HttpRequestException("connection reset");
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("second") });
            }
        }
    }
}
