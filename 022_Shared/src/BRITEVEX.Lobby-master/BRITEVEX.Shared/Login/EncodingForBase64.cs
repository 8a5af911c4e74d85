/*
 * Converts text to and from Base64 using a character encoding the caller chooses, and also accepts
 * encoded text whose trailing '=' padding was dropped.
 */
using System;
using System.Text;
using Core.Http;

namespace BRITEVEX.Shared.Login
{
    public static class EncodingForBase64
    {
        public static string EncodeBase64(Encoding encoding, string text)
        {
            return Convert.ToBase64String(encoding.GetBytes(text));
        }

        public static string DecodeBase64(Encoding encoding, string encodedText)
        {
            // Restores padding to a multiple of four: a 10-character input gets (4 - 2) % 4 = 2
            // '=' characters, and a 12-character input gets (4 - 0) % 4 = 0.
            var decodedBytes = Convert.FromBase64String(encodedText + new string('=', (4 - encodedText.Length % 4) % 4));
            return encoding.GetString(decodedBytes, 0, decodedBytes.Length);
        }
    }
}
