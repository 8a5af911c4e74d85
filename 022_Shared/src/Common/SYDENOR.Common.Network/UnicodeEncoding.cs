using System;

namespace SYDENOR.Common.Network
{
	public static class UnicodeEncoding
	{
		/// <summary>
		/// Converts the specified string to its Unicode format
		/// </summary>
		/// <param name="str">The string.</param>
		/// <returns></returns>
		public static string ToUnicodeString(string str)
		{
			var resultLine = string.Empty;

			if (!string.IsNullOrWhiteSpace(str))
			{
				foreach (var symbol in str)
				{
					int code = Convert.ToInt32(symbol);

					var hexLine = code.ToString("X4");

					resultLine = resultLine + "\\u" + hexLine;
				}
			}

			return resultLine;
		}
	}
}
