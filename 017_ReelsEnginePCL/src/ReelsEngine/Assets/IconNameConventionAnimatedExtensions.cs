namespace ReelsEngine
{
	/// <summary>The name convention's GetName as other versions' callers name its flag (animated: the animated icon's name).</summary>
	public static class IconNameConventionAnimatedExtensions
	{
		public static string GetName(this IIconNameConvention nameConvention, int iconIndex, bool animated)
		{
			return nameConvention.GetName(iconIndex, isAnimated: animated);
		}
	}
}
