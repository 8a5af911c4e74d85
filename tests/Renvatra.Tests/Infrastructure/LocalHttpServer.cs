/*
 * Listens on a loopback port chosen at construction and answers requests on a background loop that
 * the constructor starts. Respond takes the body from Handler when one is set, and otherwise from
 * the file dictionary by the path without its leading slash. It then applies one "bytes=a-b" Range
 * header and leaves out the body for HEAD. Dispose stops the listener, which makes the pending
 * GetContextAsync throw and ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Renvatra.Tests.Infrastructure
{
    /// <summary>A small file server on 127.0.0.1 for the tests: HEAD and ranged GET of the files it holds, 404 for the others; or the Handler's text (500 when it gives null).</summary>
    public sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, byte[]> _files;
        public readonly string BaseUrl;

        public LocalHttpServer(Dictionary<string, byte[]> files)
        {
            _files = files;
            // Port 0 lets the OS choose a free port; the probe is released so that HttpListener
            // can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            // The loop is not awaited and runs until the listener stops.
            Task.Run(Serve);
        }

        public Func<HttpListenerRequest, string> Handler { get; set; }

        private async Task Serve()
        {
            // Requests are handled one at a time on this loop, so a slow Handler delays the next
            // request.
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // Stopping or closing the listener makes the wait throw, and this is how the
                    // loop exits.
                    return;
                }
                Respond(context);
            }
        }

        private void Respond(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            string path = request.Url.AbsolutePath.TrimStart('/');
            byte[] body;
            // While a Handler is set, the file dictionary is never consulted.
            if (Handler != null)
            {
                string text = Handler(request);
                if (text == null)
                {
                    response.StatusCode = 500;
                    response.Close();
                    return;
                }
                body = System.Text.Encoding.UTF8.GetBytes(text);
            }
            else if (!_files.TryGetValue(path, out body))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            // Only the form with both ends matches; "bytes=5-" or a header with several ranges
            // does not match, and then the whole body is sent.
            var range = Regex.Match(request.Headers["Range"] ?? "", @"bytes=(\d+)-(\d+)");
            if (range.Success)
            {
                int from = int.Parse(range.Groups[1].Value);
                // The end is clamped to the last byte: for 3 bytes and "bytes=1-9", to = min(9, 2)
                // = 2, and bytes 1 and 2 are sent with status 206.
                int to = Math.Min(int.Parse(range.Groups[2].Value), body.Length - 1);
                body = body.AsSpan(from, to - from + 1).ToArray();
                response.StatusCode = 206;
            }
            // The length is set for HEAD too, so a HEAD request still reports the size.
            response.ContentLength64 = body.Length;
            if (request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
