/*
 * Lets a string call FastString.Make as an extension method.
 */
namespace Evtero
{
	public static class FastStringExtensions
	{
		public static FastString Make(this string str)
		{
			return FastString.Make(str);
		}
	}
}
