/*
 * An immutable pair of an icon index and its length.
 */
namespace ReelsEngine
{
	public class LongIcon
	{
		public readonly int Icon;
		public readonly int Length;
		
		public LongIcon(int icon, int length)
		{
			Icon = icon;
			Length = length;
		}
	}
}
