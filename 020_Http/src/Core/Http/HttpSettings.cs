using System;

namespace Core.Http
{
    /// <summary>How the app's HTTP clients talk to the servers: the request timeout and which compressed answers
    /// they ask for (Accept-Encoding) and unpack.</summary>
    public class HttpSettings
    {
        public TimeSpan HttpTimeout { get; set; }

        public bool IsCompressionDeflateEnabled { get; set; }

        public bool IsCompressionGzipEnabled { get; set; }
    }
}
