/*
 * Treats a token as empty when it is a null reference, a JSON null, an empty array or object, or a
 * zero-length string. Whitespace strings and values such as 0 or false count as present.
 */
using Newtonsoft.Json.Linq;

namespace SYDENOR.Common.Network
{
	public static class JTokenExtensions
	{
		public static bool IsJTokenNullOrEmpty(this JToken token)
		{
			return token == null ||
				   token.Type == JTokenType.Array && !token.HasValues ||
				   token.Type == JTokenType.Object && !token.HasValues ||
				   token.Type == JTokenType.String && token.ToString() == string.Empty ||
				   token.Type == JTokenType.Null;
		}
	}
}
