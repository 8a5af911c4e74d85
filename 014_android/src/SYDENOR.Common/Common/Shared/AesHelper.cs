/*
 * Encrypts UTF-8 text with AES under a caller-supplied signed-byte key and returns the ciphertext
 * bytes.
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
			// Casting each sbyte keeps its bit pattern, so -1 becomes 255.
			var keyS = key.Select(x => (byte)x).ToArray();
			var aesAlg = new AesManaged();
			aesAlg.Key = keyS;
			aesAlg.IV = new byte[16];
			var data = Encoding.UTF8.GetBytes(text);
			var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

			return encryptor.TransformFinalBlock(data, 0, data.Length);
		}
	}
}
