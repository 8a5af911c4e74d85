/*
 * Mutable HTTP timeout and per-encoding compression switches read by the handlers.
 */
using System;

namespace Core.Http
{
    public class HttpSettings
    {
        public TimeSpan HttpTimeout { get; set; }

        public bool IsCompressionDeflateEnabled { get; set; }

        public bool IsCompressionGzipEnabled { get; set; }
    }
}
