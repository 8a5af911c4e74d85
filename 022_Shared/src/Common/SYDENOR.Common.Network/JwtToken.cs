using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.Network
{
	/// <summary>
	/// The wrapper class to help handle JWT tokens. <br/>
	/// </summary>
	public class JwtToken
	{
		/// <summary>
		/// The content of the Payload section of the JWT token.
		/// </summary>
		public string Payload { get; }

		/// <summary>
		/// The raw unmodified text of the JWT token.
		/// </summary>
		public string RawData { get; }

		public JwtToken(string encodedToken)
		{
			RawData = encodedToken;

			var parts = encodedToken.Split(new []{'.'});
			Payload = Base64Url.Decode(parts[1]);
		}
	}
}
