/*
 * Holds the settings EventSender reads: target URL, timeout in seconds, compression mode and
 * content type.
 */
using System;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class EventSenderSettings
    {
        public readonly string Url;
        public readonly int Timeout;
        public readonly ContentCompressionMode CompressionMode;
        public readonly string ContentType;

        public EventSenderSettings(string url, int timeout, string compressionMode, string contentType)
        {
            Url = url;
            Timeout = timeout;
            ContentType = contentType;
            // Parsing ignores case, so "gzip" and "GZIP" both work. Unknown text leaves the field
            // at the enum's default value without an error.
            Enum.TryParse(compressionMode, true, out CompressionMode);
        }
    }
}
