/*
 * Posts batches of event field dictionaries to one configured URL. Each batch is serialized as a
 * single JSON array, optionally compressed, then wrapped in HTTP content. The content type depends
 * on the compression mode and ContentType from EventSenderSettings. Every send creates its
 * HttpClient through the injected factory and disposes it afterwards. Failures are logged and
 * rethrown, so the caller decides whether to retry.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EventStreaming;
using Newtonsoft.Json;
using SYDENOR.Common.Logging;
using System.Net.Http.Headers;
using Evtero.Zlib;
using System.IO;
using XLog;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class EventSender : IEventSender
    {
        private readonly EventSenderSettings _settings;
        private readonly Func<HttpClient> _httpClientSource;
        private static readonly System.Text.Encoding Utf8WithoutBom = new System.Text.UTF8Encoding(false); 

        private static readonly Logger Log = LogManager.Default.GetLogger("EventSender");

        public EventSender(EventSenderSettings settings, Func<HttpClient> httpClientSource)
        {
            _settings = settings;
            _httpClientSource = httpClientSource;
        }

        public Task SendEvents(IEnumerable<EventModel> events)
        {
            var data = new List<Dictionary<string, string>>();
            foreach (var e in events)
                data.Add(e.Data);
            return SendEvents(data.ToArray());
        }

        public async Task SendEvents(Dictionary<string, string>[] events)
        {
            // An empty batch returns before any client is created or request is made.
            if (events.Length == 0)
                return;

            Log.Trace(LogCategory.EventStreaming, $"Sending {events.Length} events");

            try
            {
                using (var httpClient = _httpClientSource())
                {
                    // Timeout comes from settings in seconds: a value of 30 gives a 30-second
                    // request limit.
                    httpClient.Timeout = TimeSpan.FromSeconds(_settings.Timeout);
                    var content = CreateContent(events);
                    (await httpClient.PostAsync(_settings.Url, content)).EnsureSuccessStatusCode();
                }
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.EventStreaming, "Send failed", e);
                // The exception is rethrown after logging, so the caller's task faults and the
                // failure is not hidden.
                throw;
            }
        }

        private HttpContent CreateContent(Dictionary<string, string>[] data)
        {
            HttpContent content;
            byte[] rawData = SerializeData(data, _settings.CompressionMode);

            // Compression takes priority: a compressed body is always sent as JSON bytes, whatever
            // ContentType says.
            if (_settings.CompressionMode != ContentCompressionMode.None)
            {
                content = GetEncodedContent(rawData, _settings.CompressionMode);
            }
            else if ("application/x-www-form-urlencoded".EndsWith(_settings.ContentType))
            {
                // The whole JSON array travels as the text of the single form field "records".
                var pairs = new[] {new KeyValuePair<string, string>("records", System.Text.Encoding.UTF8.GetString(rawData, 0, rawData.Length))};
                content = new FormUrlEncodedContent(pairs);
            }
            else if ("application/json".EndsWith(_settings.ContentType))
            {
                content = new StringContent(System.Text.Encoding.UTF8.GetString(rawData, 0, rawData.Length));
                // StringContent is created with its own default media type, which this line
                // replaces with application/json.
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
            }
            else
            {
                const string msg = "Wrong configuration for CompressionMode or MediaType in dynamic config";
                Log.Error(msg);
                throw new ArgumentException(msg);
            }
            return content;
        }

        private ByteArrayContent GetEncodedContent(byte[] rawData, ContentCompressionMode compressionMode)
        {
            return new ByteArrayContent(rawData)
            {
                Headers =
                {
                    ContentType = MediaTypeHeaderValue.Parse("application/json"),
                    ContentEncoding = {compressionMode.ToString().ToLower()}
                }
            };
        }

        private byte[] SerializeData(Dictionary<string, string>[] events, ContentCompressionMode compressionMode)
        {
            var byteStream = new MemoryStream();
            Stream stream = null;

            switch (compressionMode)
            {
                case ContentCompressionMode.None:
                    stream = byteStream;
                    break;
                case ContentCompressionMode.Deflate:
                    // Deflate and Gzip use the same stream class and differ only in the
                    // window-bits option.
                    stream = new DeflateStream(byteStream,CompressionLevel.Level5, WindowBits.RAW);
                    break;
                case ContentCompressionMode.Gzip:
                    stream = new DeflateStream(byteStream, CompressionLevel.Level5, WindowBits.GZIP);
                    break;
            }

            // Disposing the outer stream flushes any compressed tail into byteStream. The writer
            // is told to leave the stream open so that this happens here instead.
            using (stream)
            {
                using (var streamWriter = new StreamWriter(stream, Utf8WithoutBom, 512, true))
                {
                    using (var jsonWriter = new JsonTextWriter(streamWriter))
                    {
                        var serializer = new JsonSerializer();
                        jsonWriter.Formatting = Formatting.None;
                        serializer.Serialize(jsonWriter, events);
                    }
                }
            }
            // MemoryStream.ToArray still works after the stream is disposed, which the
            // no-compression path relies on.
            return byteStream.ToArray();
        }
    }
}
