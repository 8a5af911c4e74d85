/*
 * Passes the positional flag on as GetName's isAnimated argument.
 */
namespace ReelsEngine
{
	public static class IconNameConventionAnimatedExtensions
	{
		public static string GetName(this IIconNameConvention nameConvention, int iconIndex, bool animated)
		{
			return nameConvention.GetName(iconIndex, isAnimated: animated);
		}
	}
}
