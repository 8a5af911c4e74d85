/*
 * Wild enumerator whose position is the first index of the icon value in that reel's visible list,
 * or -1 if the icon is absent, and whose index is the icon value itself. WildSize is stored but
 * not used here.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    class ExpandingWildsEnumerator : IWildEnumerator
	{
		public int WildSize { get; set; }

	    public ExpandingWildsEnumerator(int wildSize)
	    {
	        WildSize = wildSize;
	    }

	    public virtual int GetIconPosition(int icon, int reel, int line, List<List<int>> viewReels)
		{
			// IndexOf returns only the first match, so a repeated icon always resolves to its
			// top-most position. The line argument is ignored.
			return viewReels [reel].IndexOf (icon);
		}

		public int GetIconIndex(int icon, int reel, int line, List<List<int>> viewReels)
		{
			return icon;
		}
	}
}
