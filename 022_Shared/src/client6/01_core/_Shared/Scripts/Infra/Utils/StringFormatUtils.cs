/*
 * Formats any object for use in messages, printing (null) for a null reference instead of
 * throwing.
 */
namespace BRITEVEX.Shared.Dev.Infrastructure.Utils
{
	public static class StringFormatUtils
	{
		public static string SafeToString(object obj)
		{
			return obj == null ? "(null)" : obj.ToString();
		}
	}
}
