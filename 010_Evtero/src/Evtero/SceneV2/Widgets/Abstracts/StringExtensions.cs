/*
 * Adds an extension method that turns a string into a FastString by calling FastString.Make.
 */
namespace Evtero.SceneV2.Widgets.Abstracts
{
	public static class StringExtensions
	{
		public static FastString MakeFastString(this string str)
		{
			return FastString.Make(str);
		}
	}
}
