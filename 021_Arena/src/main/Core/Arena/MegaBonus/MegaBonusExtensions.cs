/*
 * Gives mega bonus helpers: the largest segment value of a values response, and a display label
 * for a multiplier.
 */
using System.Linq;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.MegaBonus
{
	internal static class MegaBonusExtensions
	{
		public static double MaxValue(this MegaBonusValuesResponse @this)
		{
			// A null response, null segments or an empty segment map all yield 0, so Max is never
			// called on an empty sequence.
			if (@this != null && @this.segments != null && @this.segments.Count != 0)
			{
				return @this.segments.Values.Max();
			}

			return 0;
		}

		public static string GetMultiplierText(int multiplier)
		{
			switch (multiplier)
			{
				case 2:
					return AppResources.Double;
				case 3:
					return AppResources.Triple;
				default:
					// Any multiplier other than 2 or 3 is appended to the X prefix, so 5 gives the
					// prefix followed by "5".
					return AppResources.MegaBonus_X + multiplier;
			}
		}
	}
}
