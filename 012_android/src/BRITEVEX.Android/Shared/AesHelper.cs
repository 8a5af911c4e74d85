/*
 * Encrypts UTF-8 text with AES under a caller-supplied signed-byte key and returns the raw
 * ciphertext.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.Shared
{
	public class AesHelper : IAesHelper
	{
		public byte[] Encode(string text, sbyte[] key)
		{
			// Casting keeps each bit pattern, so -1 becomes 255.
			var byteKey = key.Select(x => (byte)x).ToArray();
			var aes = new AesManaged {Key = byteKey, IV = new byte[16]};
			byte[] toEncodeAsBytes = Encoding.UTF8.GetBytes(text);
			var transform = aes.CreateEncryptor(aes.Key, aes.IV);
			// Default PKCS7 padding makes a 5-byte input one 16-byte block.
			return transform.TransformFinalBlock(toEncodeAsBytes, 0, toEncodeAsBytes.Length);

		}
	}
}
