/*
 * Converts DTOs to and from JSON with Json.NET, and both directions must run on the networking
 * thread, as the Guard checks enforce.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using ApiCommunication.Network;
using Evtero.Src.Utils;
using Newtonsoft.Json;
using XLog;

namespace SYDENOR.Common.Network
{
	public class JsonFormatter : IDtoFormatter
	{
		private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(JsonFormatter)}");

		public object Deserialize(Type type, string strData)
		{
			Guard.EnsureThread(Guard.ThreadType.Networking);
			try
			{
				return JsonConvert.DeserializeObject(strData, type);
			}
			catch (Exception ex)
			{
				// Logs the raw text and the target type, then rethrows with the original stack
				// trace intact.
				Log.Error($"Failed to deserialize '{strData}' to type {type.FullName}.", ex);
				throw;
			}
		}

		public byte[] Serialize(object dto)
		{
			Guard.EnsureThread(Guard.ThreadType.Networking);
			string str = JsonConvert.SerializeObject(dto);
			// Encoding.Unicode is UTF-16 little-endian, two bytes per char, so "{}" becomes 4
			// bytes.
			return Encoding.Unicode.GetBytes(str);
		}
	}
}
