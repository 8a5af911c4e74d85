/*
 * Counts icons as one more than the highest key in either the static or the animated mapping.
 */
using System.Collections.Generic;

namespace ReelsEngine
{
	public static class IconModelExtensions
	{
		public static int IconCount(this IIconModel iconModel, int reelIndex)
		{
			// Example: static keys {0, 3} and animated keys {5} give 1 + max(3, 5) = 6. Null or
			// empty mappings on both sides give 0.
			return 1 + System.Math.Max(HighestIndex(iconModel.StaticIconsMapping), HighestIndex(iconModel.AnimatedIconsMapping));
		}

		private static int HighestIndex(Dictionary<int, int> mapping)
		{
			// Starting at -1 makes a null or empty mapping add nothing to the count.
			var result = -1;
			if (mapping == null)
				return result;
			foreach (var index in mapping.Keys)
			{
				if (index > result)
					result = index;
			}
			return result;
		}
	}
}
