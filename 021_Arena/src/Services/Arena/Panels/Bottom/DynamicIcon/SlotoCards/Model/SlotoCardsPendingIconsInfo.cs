/*
 * Holds the list of pending Sloto Cards dynamic icons; it starts empty, never null.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model
{
	public class SlotoCardsPendingIconsInfo
	{
		public List<SlotoCardsDynamicIconInfo> Icons = new List<SlotoCardsDynamicIconInfo>();
	}
}
