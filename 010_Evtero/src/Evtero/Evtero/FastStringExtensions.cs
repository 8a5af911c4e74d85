namespace Evtero
{
	public static class FastStringExtensions
	{
		// "Id".Make(): the interned FastString of a scene id.
		public static FastString Make(this string str)
		{
			return FastString.Make(str);
		}
	}
}
