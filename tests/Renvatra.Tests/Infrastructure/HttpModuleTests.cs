/*
 * Builds an Autofac container from HttpModule and a JSON dynamic config with compression on, then
 * resolves the module's delegating handler factory. A real GET goes to a one-shot HttpListener
 * that answers with a gzip body. The inner HttpClientHandler has automatic decompression turned
 * off, so the plain JSON the client returns must have been unpacked by the module's handler. The
 * captured Accept-Encoding header shows that the handler asked for gzip.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ApiCommunication.Http;
using Autofac;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.AutofacExtensions;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class HttpModuleTests
    {
        [Fact]
        public async Task With_compression_on_in_the_dynamic_config_the_modules_handler_asks_for_gzip_and_unpacks_the_answer()
        {
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(
                "{ \"http\": { \"timeout\": 10, \"enable_compression\": true, \"network_check_interval_ms\": 500, \"minimal_wait_times_ms\": [ 100 ] } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            var builder = new ContainerBuilder();
            builder.RegisterModule(new HttpModule());
            builder.RegisterInstance(config).As<IDynamicConfig>();

            // Binding port 0 makes the OS choose a free port; the probe is stopped so that
            // HttpListener can take the port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/lobby.json";
            probe.Stop();
            var packed = new MemoryStream();
            // leaveOpen keeps packed usable once the GZipStream is disposed, and disposing the
            // GZipStream writes the gzip trailer, so packed is complete only after this using
            // ends.
            using (var gzip = new GZipStream(packed, CompressionLevel.Optimal, true))
                gzip.Write(Encoding.UTF8.GetBytes("{\"machines\":[7,12]}"));

            using (var container = builder.Build())
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url.Substring(0, url.LastIndexOf('/') + 1));
                listener.Start();
                string acceptEncoding = null;
                // The continuation serves exactly one request and records the header that the
                // client sent with it.
                var served = listener.GetContextAsync().ContinueWith(t =>
                {
                    acceptEncoding = t.Result.Request.Headers["Accept-Encoding"];
                    t.Result.Response.AddHeader("Content-Encoding", "gzip");
                    t.Result.Response.ContentLength64 = packed.Length;
                    t.Result.Response.OutputStream.Write(packed.ToArray());
                    t.Result.Response.Close();
                });

                var handler = container.Resolve<IDelegatingHandlerFactory>().Create();
                // The factory's handler needs an inner handler before its first send; this one is
                // set before the HttpClient uses it.
                handler.InnerHandler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None };
                using (var client = new HttpClient(handler))
                {
                    Assert.Equal("{\"machines\":[7,12]}", await client.GetStringAsync(url));
                }
                // Awaiting served makes sure acceptEncoding has been written before it is checked,
                // and it surfaces any error on the server side.
                await served;
                Assert.Contains("gzip", acceptEncoding);
            }
        }
    }
}
