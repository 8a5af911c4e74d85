/*
 * Records which album ids have tradable cards; any non-empty list makes HasTradableDuplicates
 * true.
 */
using System;

namespace BRITEVEX.SlotoCards.API.Model
{
	/*∆----------------------------------------------------------------------∆
	  |                                                                      |
	  |                       SlotoCardsTradablesModel class                  |
	  |                                                                      |
	  ∆----------------------------------------------------------------------∆*/

	public class SlotoCardsTradablesModel
	{
		/// <summary>
		/// Shared instance holding a zero-length array, so its HasTradableDuplicates is false.
		/// </summary>
		public static readonly SlotoCardsTradablesModel Empty = new SlotoCardsTradablesModel(Array.Empty<int>());

		public int[] AlbumsWithTradables { get; }

		public SlotoCardsTradablesModel(int[] albumsWithTradables)
		{
			// The array passed in is stored, not copied; a null array makes HasTradableDuplicates
			// throw.
			AlbumsWithTradables = albumsWithTradables;
		}

		public bool HasTradableDuplicates => AlbumsWithTradables.Length != 0;
	}
}
