/*
 * Default wild enumerator that stores a wild size, given as an int or as a BaseWildMode cast to
 * int. It maps icons unchanged: the position is the line and the index is the icon.
 */
namespace ReelsEngine
{
	using System.Collections.Generic;

	public class BaseWildEnumerator : IWildEnumerator
	{
		public BaseWildEnumerator(int wildSize)
		{
			WildSize = wildSize;
		}
		public BaseWildEnumerator(BaseWildMode mode) : this((int)mode)
		{
		}
		#region IWildEnumerator implementation
		public virtual int GetIconPosition(int icon, int reel, int line, List<List<int>> viewReels)
		{
			return line;
		}
		public int GetIconIndex(int icon, int reel, int line, List<List<int>> viewReels)
		{
			return icon;
		}
		#endregion
		public int WildSize
		{
			get;
			set;
		}
	}
}
