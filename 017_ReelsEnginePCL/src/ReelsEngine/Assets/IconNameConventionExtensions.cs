/*
 * Passes the positional flag on as GetName's isAnimated argument.
 */
namespace ReelsEngine
{
	public static class IconNameConventionExtensions
	{
		public static string GetName(this IIconNameConvention nameConvention, int iconIndex, bool isAnim)
		{
			return nameConvention.GetName(iconIndex, isAnimated: isAnim);
		}
	}
}
