/*
 * Orders icons for drawing. Ids 21 through 24 inclusive compare greater than all other ids, so
 * they sort last; within either group, icons sort by X, ascending.
 */
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
	internal class WildPixiesIconComparer : IComparer<IconsInfo>
	{
		private const int StickyStartIndex = 21;
		private const int StickyEndIndex = 24;

		public int Compare(IconsInfo x, IconsInfo y)
		{
			var xIsSticky = x.Id >= StickyStartIndex && x.Id <= StickyEndIndex;
			var yIsSticky = y.Id >= StickyStartIndex && y.Id <= StickyEndIndex;
			if (xIsSticky == yIsSticky)
			{
				return x.Position.X.CompareTo(y.Position.X);
			}

			// For example, id 22 against id 5 returns 1, while id 20 or 25 counts as an ordinary
			// icon.
			return xIsSticky ? 1 : -1;
		}
	}
}
