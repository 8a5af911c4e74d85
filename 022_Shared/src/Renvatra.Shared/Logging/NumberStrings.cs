/*
 * Returns cached decimal strings for 0 through 99 and formats any larger number on each call, so
 * small values such as thread ids cost no new string.
 */
namespace BRITEVEX.Shared.Logging
{
	public static class NumberStrings
	{
		private const int NumbersCount = 100;

		private static readonly string[] Numbers;

		static NumberStrings() {
			Numbers = new string[NumbersCount];
			for (int i = 0; i < NumbersCount; i++) {
				Numbers[i] = i.ToString();
			}
		}

		public static string Get(int number) {
			if (number >= NumbersCount) {
				return number.ToString();
			}
			return Numbers[number];
		}
	}
}
