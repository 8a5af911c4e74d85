using System.Collections.Generic;

namespace ReelsEngine
{
	/// <summary>
	/// What the newer icon models ask of any icon model: how many icons a reel can show. A model answers by the icons
	/// it maps: one more than the highest icon index among its static and animated icons (0 when it has none).
	/// </summary>
	public static class IconModelExtensions
	{
		public static int IconCount(this IIconModel iconModel, int reelIndex)
		{
			return 1 + System.Math.Max(HighestIndex(iconModel.StaticIconsMapping), HighestIndex(iconModel.AnimatedIconsMapping));
		}

		private static int HighestIndex(Dictionary<int, int> mapping)
		{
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
