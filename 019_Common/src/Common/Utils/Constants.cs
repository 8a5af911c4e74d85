/*
 * Shared constants: a CRLF line break, a 0.01 tolerance, a 1e7 balance threshold and the main
 * language code.
 */
namespace SYDENOR.Common.Utils
{
	public static class Constants
	{
		public const string LineBreak = "\r\n";
		public const double Tolerance = 0.01;
		public const double BalanceThreshold = 1e7;
		public const string MainLanguage = "en";
	}
}
