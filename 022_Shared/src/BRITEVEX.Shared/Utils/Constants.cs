/*
 * Shared text and numeric constants: line-break forms, a space, comparison tolerances for double
 * and float, and a balance threshold.
 */
namespace SYDENOR.Common.Utils
{
	public static class Constants
	{
		public const string LineBreak = "\r\n";

		public const string Space = " ";

		public const double Tolerance = 0.01;

		public const float ToleranceF = 0.01f;

		public const double BalanceThreshold = 10000000.0;

		public static string[] LINE_BREAK_LIST = new string[3]
		{
			"\r\n",
			"\r",
			"\n"
		};
	}
}
