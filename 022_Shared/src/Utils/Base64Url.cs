using System;
using System.Text;

namespace SYDENOR.Common.Utils
{
    /// <summary>
    /// Base64Url encoded string - encodes text as a modified Base64 string with URL safe characters.
    /// </summary>
    public static class Base64Url
    {
        private const char Padding = '=';
        private const string DoublePadding = "==";
        private const char Char62 = '+';
        private const char Char63 = '/';
        private const char EscapedChar62 = '-';
        private const char EscapedChar63 = '_';

        /// <summary>
        /// Encodes the specified text with default UTF8 encoding.
        /// </summary>
        /// <param name="text">The text to encode.</param>
        /// <returns>The text encoded as an Base64Url string.</returns>
        public static string Encode(string text)
        {
            return Encode(text, Encoding.UTF8);
        }

        /// <summary>
        /// Encodes the specified text with the specified encoding.
        /// </summary>
        /// <param name="text">The text to encode.</param>
        /// <param name="encoding">The encoding to use.</param>
        /// <returns>The text encoded as an Base64Url string.</returns>
        public static string Encode(string text, Encoding encoding)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            byte[] buffer = encoding.GetBytes(text);
            return Encode(buffer);
        }

        /// <summary>
        /// Converts the specified binary array to a Base64Url string.
        /// </summary>
        /// <param name="bytes">The binary array to encode.</param>
        /// <returns>A Base64Url encoded version of the binary array.</returns>
        public static string Encode(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            return Convert.ToBase64String(bytes, 0, bytes.Length).Split(new[] { Padding })[0].Replace(Char62, EscapedChar62).Replace(Char63, EscapedChar63);
        }

        /// <summary>
        /// Decodes the a Base64Url encoded string with default UTF8 encoding.
        /// </summary>
        /// <param name="encoded">A Base64Url encoded string.</param>
        /// <returns>The original plain text.</returns>
        public static string Decode(string encoded)
        {
            return Decode(encoded, Encoding.UTF8);
        }

        /// <summary>
        /// Decodes the a Base64Url encoded string with default UTF8 encoding.
        /// </summary>
        /// <param name="encoded">A Base64Url encoded string.</param>
        /// <param name="encoding">The encoding to use.</param>
        /// <returns>The original plain text.</returns>
        public static string Decode(string encoded, Encoding encoding)
        {
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            byte[] raw = DecodeBytes(encoded);
            return encoding.GetString(raw);
        }

        /// <summary>
        /// Decodes the a Base64Url encoded string.
        /// </summary>
        /// <param name="encoded">A Base64Url encoded string.</param>
        /// <returns>The decoded bytes.</returns>
        public static byte[] DecodeBytes(string encoded)
        {
            if (encoded == null)
            {
                throw new ArgumentNullException("encoded");
            }

            string base64 = encoded.Replace(EscapedChar62, Char62).Replace(EscapedChar63, Char63);
            switch (base64.Length % 4)
            {
                case 0:
                    break;

                case 2:
                    base64 += DoublePadding;
                    break;

                case 3:
                    base64 += Padding;
                    break;

                default:
                    throw new FormatException("Unable to decode '" + encoded + "' as Base64Url encoded string.");
            }

            return Convert.FromBase64String(base64);
        }
    }
}
