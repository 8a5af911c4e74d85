/*
 * Works out, for a wild on a given reel and line, which row its animation starts at and which icon
 * index to animate for game 307. Icons 13 and 14 alternate across neighbouring reels. Matching
 * pairs are shown as one doubled icon (index plus 2) on the first reel, with the second reel
 * suppressed. Position lookups expand the run of equal icons around the line, relative to
 * WildSize.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	internal class MermaidMoneyWildEnumerator : IWildEnumerator
	{
		/// <summary>
		/// int.MinValue is used as a "not found" marker, since a valid position may be negative.
		/// </summary>
		private const int NA = int.MinValue;
		private readonly List<int> _doubledIcons = new List<int> { 13, 14 }; // orange - 15, 16

		public MermaidMoneyWildEnumerator(int wildSize)
		{
			WildSize = wildSize;
		}

		public int WildSize { get; private set; }

		public int GetIconPosition(int icon, int reel, int line, List<List<int>> viewReels)
		{
			// we have doubled icons which means 13-15 is one icon and 14-16 is another one
			if (_doubledIcons.Contains(icon - 2))
			{
				icon = icon - 2;
			}

			var pos = GetPosition(icon, line, viewReels[reel]);
			if (pos != NA)
				return pos;
			
			// An ArgumentException signals that the wild was not found around the given line on
			// that reel.
			throw new System.ArgumentException("no Wild icons on line");
		}

		public int GetIconIndex(int icon, int reel, int line, List<List<int>> viewReels)
		{
			// we have doubled icons which means 13-15 is one icon and 14-16 is another one
			if (_doubledIcons.Contains(icon))
			{
				int pos = GetPosition(icon, line, viewReels[reel]);
				var alternatingReelsBefore = 0;
				var i = reel - 1;
				var alternativeIcon = GetAlternatingIcon(icon);
				// Counts the preceding reels that show the alternating icon at the same position.
				// Each step back flips between 13 and 14.
				while (i >= 0 && GetPosition(alternativeIcon, line, viewReels[i]) == pos)
				{
					alternatingReelsBefore += 1;
					i -= 1;
					alternativeIcon = GetAlternatingIcon(alternativeIcon);
				}
				// try to show "visually continuous" animations
				var isNextIcon = reel < viewReels.Count - 1 && pos == GetPosition(GetAlternatingIcon(icon), line, viewReels[reel + 1]);
				// For example, reels 0 and 1 show 13 and 14 at the same position. Reel 0 has an
				// even count (0) and a matching next reel, so it returns 15. Reel 1 has a count of
				// 1, which is odd, so it returns -1 and its half is not drawn.
				if (alternatingReelsBefore % 2 == 0 && isNextIcon)
				{
					return icon + 2;
				}
				else if (alternatingReelsBefore % 2 > 0)
				{
					return -1;
				}
			}
			return icon;
		}

		private int GetAlternatingIcon(int icon)
		{
			int index = _doubledIcons.IndexOf(icon);
			if (index >= 0)
			{
				// Moves to the other doubled icon, so 13 gives 14 and 14 gives 13. Icons that are
				// not doubled give NA.
				return _doubledIcons[(index + 1) % _doubledIcons.Count];
			}
			return NA;
		}
		private int GetPosition(int icon, int line, IReadOnlyList<int> viewReel)
		{
			// The line is clamped to the range 0 to Count.
			line = System.Math.Max(line, 0);
			line = System.Math.Min(line, viewReel.Count);
			int posEnd = viewReel.Count - WildSize;
			if (viewReel.All(x => x == icon))
			{
				if (line >= posEnd)
					return posEnd;
				return posEnd - WildSize;
			}
			if (viewReel[line] == icon)
			{
				int posStart = line;
				int posLast = line;
				while (posLast + 1 < viewReel.Count && viewReel[posLast + 1] == icon)
				{
					++posLast;
				}
				while (posStart - 1 >= 0 && viewReel[posStart - 1] == icon)
				{
					--posStart;
				}
				int length = posLast - posStart + 1;
				int result = posStart;
				if (result >= posEnd)
					return result;
				return length - WildSize;
			}
			return NA;
		}
	}
}
