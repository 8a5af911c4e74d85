/*
 * Models a STOMP 1.2 frame as a command, headers and an optional body, and converts it to and from
 * wire text. Factory methods build the outgoing frames; Serialize writes the command, headers, a
 * computed content-length, a blank line and the body, ending in a NULL character. Parse skips
 * leading line breaks, reads headers keeping the first of any repeated name, takes the body either
 * by content-length in UTF-8 bytes or up to the NULL, and returns the subclass matching the
 * command. CONNECT headers are written unescaped and CONNECTED headers read literally, as STOMP
 * 1.2 prescribes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Messaging.Stomp.Frames
{
    public class StompFrame
    {
        /// <summary>
        /// Sent as accept-version by Connect.
        /// </summary>
        public const string AcceptVersion = "1.2";

        protected StompFrame(string command, IDictionary<string, string> headers, string body)
        {
            Command = command;
            // Null headers become an empty dictionary, so GetHeader and Serialize need no null
            // checks.
            Headers = headers ?? new Dictionary<string, string>();
            Body = body;
        }

        public string Command { get; }

        public IDictionary<string, string> Headers { get; }

        public string Body { get; }

        public string GetHeader(string name)
        {
            // Null when the header is absent.
            return Headers.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>
        /// Caller headers are copied over the defaults, so they can replace accept-version or host.
        /// </summary>
        public static StompFrame Connect(string host, IDictionary<string, string> headers)
        {
            var all = new Dictionary<string, string> { { "accept-version", AcceptVersion }, { "host", host } };
            if (headers != null)
                foreach (var header in headers)
                    all[header.Key] = header.Value;
            return new StompFrame("CONNECT", all, null);
        }

        public static StompFrame Subscribe(string id, string destination, string ackMode)
        {
            return new StompFrame("SUBSCRIBE", new Dictionary<string, string>
            {
                { "id", id }, { "destination", destination }, { "ack", ackMode }
            }, null);
        }

        public static StompFrame Send(string destination, string body, string contentType)
        {
            return new StompFrame("SEND", new Dictionary<string, string>
            {
                { "destination", destination }, { "content-type", contentType }
            }, body);
        }

        public static StompFrame Ack(string id)
        {
            return new StompFrame("ACK", new Dictionary<string, string> { { "id", id } }, null);
        }

        public static StompFrame Disconnect(string receipt)
        {
            return new StompFrame("DISCONNECT", new Dictionary<string, string> { { "receipt", receipt } }, null);
        }

        public string Serialize()
        {
            // STOMP 1.2 leaves CONNECT headers unescaped.
            var escape = Command != "CONNECT";
            var text = new StringBuilder();
            text.Append(Command).Append('\n');
            foreach (var header in Headers)
            {
                // Null values are skipped; for example, Disconnect(null) writes no receipt header.
                if (header.Value == null)
                    continue;
                text.Append(escape ? Escape(header.Key) : header.Key).Append(':')
                    .Append(escape ? Escape(header.Value) : header.Value).Append('\n');
            }
            // content-length counts UTF-8 bytes, not characters: a body of "é" gives 2. A
            // caller-supplied content-length is kept as is.
            if (Body != null && !Headers.ContainsKey("content-length"))
                text.Append("content-length:").Append(Encoding.UTF8.GetByteCount(Body)).Append('\n');
            text.Append('\n');
            if (Body != null)
                text.Append(Body);
            // The NULL character ends every frame.
            text.Append('\0');
            return text.ToString();
        }

        /// <summary>
        /// Returns null when the text holds only line breaks, or a NULL right after them. Throws
        /// FormatException for text ending inside the headers, a header without a colon, an
        /// undefined escape, a body shorter than its content-length, or a missing NULL.
        /// </summary>
        public static StompFrame Parse(string text)
        {
            var position = 0;
            while (position < text.Length && (text[position] == '\n' || text[position] == '\r'))
                position++;
            if (position == text.Length || text[position] == '\0')
                return null;

            var command = ReadLine(text, ref position);
            // CONNECTED headers are taken literally, without unescaping.
            var unescape = command != "CONNECTED";
            var headers = new Dictionary<string, string>();
            while (true)
            {
                // Text that ends before the blank line closing the headers is rejected.
                if (position >= text.Length)
                    throw new FormatException("STOMP frame ends in its headers");
                var line = ReadLine(text, ref position);
                if (line.Length == 0)
                    break;
                // Splits at the first colon, so "a:b:c" gives name "a" and value "b:c".
                var colon = line.IndexOf(':');
                if (colon < 0)
                    throw new FormatException("STOMP header without a colon: " + line);
                var name = unescape ? Unescape(line.Substring(0, colon)) : line.Substring(0, colon);
                var value = unescape ? Unescape(line.Substring(colon + 1)) : line.Substring(colon + 1);
                // A repeated header keeps its first value, as STOMP 1.2 requires.
                if (!headers.ContainsKey(name))
                    headers[name] = value;
            }

            string body;
            // A content-length that is not an integer falls back to reading up to the NULL.
            if (headers.TryGetValue("content-length", out var length) && int.TryParse(length, out var byteCount))
            {
                // The rest of the text, including the NULL, is encoded so byteCount can be
                // measured in bytes: a body "é" with content-length 2 encodes to 2 bytes plus 1
                // for the NULL, and the first 2 decode back to "é".
                var bytes = Encoding.UTF8.GetBytes(text.Substring(position));
                if (bytes.Length < byteCount)
                    throw new FormatException("STOMP body shorter than its content-length");
                // Bytes past byteCount, including the NULL, are ignored.
                body = Encoding.UTF8.GetString(bytes, 0, byteCount);
            }
            else
            {
                // Without a usable length, the body ends at the first NULL after the headers.
                var end = text.IndexOf('\0', position);
                if (end < 0)
                    throw new FormatException("STOMP frame without its NULL octet");
                body = text.Substring(position, end - position);
            }

            switch (command)
            {
                case "CONNECTED":
                    return new StompConnectedFrame(headers);
                case "MESSAGE":
                    return new StompMessageFrame(headers, body);
                case "RECEIPT":
                    return new StompReceiptFrame(headers);
                case "ERROR":
                    return new StompErrorFrame(headers, body);
                default:
                    // Other commands store an empty body as null.
                    return new StompFrame(command, headers, body.Length == 0 ? null : body);
            }
        }

        /// <summary>
        /// Command, then a space and the body if there is one; headers are left out.
        /// </summary>
        public override string ToString()
        {
            return Command + (Body == null ? string.Empty : " " + Body);
        }

        /// <summary>
        /// Reads up to the next \n, moves position past it or to the end, and drops one trailing \r
        /// so CRLF lines work. Example: "A\r\nB" from position 0 returns "A" and leaves position at
        /// 3.
        /// </summary>
        private static string ReadLine(string text, ref int position)
        {
            var end = text.IndexOf('\n', position);
            if (end < 0)
                end = text.Length;
            var line = text.Substring(position, end - position);
            position = Math.Min(end + 1, text.Length);
            return line.EndsWith("\r", StringComparison.Ordinal) ? line.Substring(0, line.Length - 1) : line;
        }

        private static string Escape(string value)
        {
            // Backslashes are replaced first, so those added by the later replacements are not
            // doubled. Example: "a:b" becomes "a\cb".
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");
        }

        private static string Unescape(string value)
        {
            // No backslash means nothing to undo.
            if (value.IndexOf('\\') < 0)
                return value;
            var text = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                // A lone backslash at the very end is kept as is.
                if (value[i] != '\\' || i + 1 == value.Length)
                {
                    text.Append(value[i]);
                    continue;
                }
                var next = value[++i];
                switch (next)
                {
                    case 'r': text.Append('\r'); break;
                    case 'n': text.Append('\n'); break;
                    case 'c': text.Append(':'); break;
                    case '\\': text.Append('\\'); break;
                    // Only \r, \n, \c and \\ are defined; any other escape is an error.
                    default: throw new FormatException("Undefined STOMP escape \\" + next);
                }
            }
            return text.ToString();
        }
    }
}
