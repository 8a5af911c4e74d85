/*
 * Orders icons for drawing: a scatter (Id 1) with Y at or above zero sorts after every other icon,
 * and icons of the same kind sort by X.
 */
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	internal class MojoIconsComparer : IComparer<IconsInfo>
	{
		// Scatter symbol index
		private const int ScatterIndex = 1;

		public int Compare(IconsInfo a, IconsInfo b)
		{
			bool aIsScatter = a.Id == ScatterIndex && a.Position.Y >= 0;
			bool bIsScatter = b.Id == ScatterIndex && b.Position.Y >= 0;
			if (aIsScatter == bIsScatter)
			{
				var byX = a.Position.X.CompareTo(b.Position.X);
				return byX;
			}

			if (aIsScatter)
				return 1;
			return -1;
		}
	}
}
