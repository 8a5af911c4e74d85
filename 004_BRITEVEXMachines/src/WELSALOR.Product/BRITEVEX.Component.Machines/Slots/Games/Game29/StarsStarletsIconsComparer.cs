/*
 * Orders icons for drawing. A scatter icon (id 1) at Y >= 0 compares greater than every other
 * icon, so it sorts after them; icons in the same group sort by X, ascending.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	internal class StarsStarletsIconsComparer : IComparer<IconsInfo>
	{
		private const int ScatterIndex = 1; 
		
		public int Compare(IconsInfo a, IconsInfo b)
		{
			var isLastScatter = a.Id == ScatterIndex && a.Position.Y >= 0f;
			var isLastScatter1 = b.Id == ScatterIndex && b.Position.Y >= 0f;
			if (isLastScatter == isLastScatter1)
			{
				return a.Position.X.CompareTo(b.Position.X);
			}
			// For example, a scatter at Y 10 against any non-scatter returns 1, while a scatter at
			// Y -5 is ordered like an ordinary icon.
			return isLastScatter ? 1 : -1;
		}
	}
}
