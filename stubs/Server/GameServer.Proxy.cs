// The game server's web proxy on 127.0.0.1: the app's own proxy setting (CurrentProxyUrl) may point here, and then
// every request the app sends, to whatever host its code names, is answered by this server by its path: a proxied
// request ("GET http://host/path HTTP/1.1") is passed to the server's own routes, one request a connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        private TcpListener _proxy;
        private readonly HttpClient _direct = new HttpClient(new HttpClientHandler { UseProxy = false });

        /// <summary>The proxy's address (started on first use): http://127.0.0.1:port/.</summary>
        public string ProxyUrl
        {
            get
            {
                lock (_direct)
                {
                    if (_proxy == null)
                    {
                        _proxy = new TcpListener(IPAddress.Loopback, 0);
                        _proxy.Start();
                        Task.Run(ProxyLoop);
                    }
                }
                return "http://127.0.0.1:" + ((IPEndPoint)_proxy.LocalEndpoint).Port + "/";
            }
        }

        private async Task ProxyLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _proxy.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Forward(client));
            }
        }

        private async Task Forward(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var head = ReadHead(stream);
                    var lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    var requestLine = lines[0].Split(' ');
                    var target = new Uri(requestLine[1], UriKind.RelativeOrAbsolute);
                    var path = target.IsAbsoluteUri ? target.PathAndQuery : requestLine[1];
                    var request = new HttpRequestMessage(new HttpMethod(requestLine[0]), BaseUrl.TrimEnd('/') + path);
                    var headers = new List<KeyValuePair<string, string>>();
                    int length = 0;
                    // Only a body sized by Content-Length is read here, so a request body sent
                    // with Transfer-Encoding: chunked is not taken, unlike an HTTP/1.1 proxy,
                    // which must read chunked bodies.
                    for (int i = 1; i < lines.Length && lines[i].Length > 0; i++)
                    {
                        var colon = lines[i].IndexOf(':');
                        var name = lines[i].Substring(0, colon).Trim();
                        var value = lines[i].Substring(colon + 1).Trim();
                        if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(value);
                        }
                        if (!name.Equals("Host", StringComparison.OrdinalIgnoreCase) && !name.StartsWith("Proxy-", StringComparison.OrdinalIgnoreCase)
                            && !name.Equals("Connection", StringComparison.OrdinalIgnoreCase))
                        {
                            headers.Add(new KeyValuePair<string, string>(name, value));
                        }
                    }
                    var body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                    if (length > 0)
                    {
                        request.Content = new ByteArrayContent(body);
                    }
                    foreach (var header in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        {
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (var response = await _direct.SendAsync(request).ConfigureAwait(false))
                    {
                        var answer = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        var text = new StringBuilder();
                        text.Append("HTTP/1.1 ").Append((int)response.StatusCode).Append(' ').Append(response.ReasonPhrase).Append("\r\n");
                        // Of the response's headers only Content-Type and Content-Length are
                        // passed back, unlike a standard HTTP proxy, which forwards the end-to-end
                        // headers it receives.
                        text.Append("Content-Type: ").Append(response.Content.Headers.ContentType).Append("\r\n");
                        // a HEAD answer tells the length of what a GET would give
                        text.Append("Content-Length: ").Append(request.Method == HttpMethod.Head ? response.Content.Headers.ContentLength ?? 0 : answer.Length).Append("\r\n");
                        // Each connection carries one request and is then closed, unlike the
                        // HTTP/1.1 default, where a connection stays open for further requests.
                        text.Append("Connection: close\r\n\r\n");
                        var bytes = Encoding.ASCII.GetBytes(text.ToString());
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception e)
                {
                    var bytes = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    try { stream.Write(bytes, 0, bytes.Length); } catch (IOException) { }
                    Console.Error.WriteLine("[server] proxy: " + e.Message);
                }
            }
        }

        // The request's head, up to the empty line.
        private static string ReadHead(Stream stream)
        {
            var head = new MemoryStream();
            int matched = 0;
            while (matched < 4)
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                head.WriteByte((byte)b);
                matched = (b == '\r' && (matched == 0 || matched == 2)) || (b == '\n' && (matched == 1 || matched == 3)) ? matched + 1 : (b == '\r' ? 1 : 0);
            }
            var text = Encoding.ASCII.GetString(head.ToArray());
            return text.Substring(0, Math.Max(0, text.Length - 4));
        }
    }
}
