namespace ReelsEngine
{
	/// <summary>The name convention's GetName as other versions' callers name its flag (isAnim: the animated icon's name).</summary>
	public static class IconNameConventionExtensions
	{
		public static string GetName(this IIconNameConvention nameConvention, int iconIndex, bool isAnim)
		{
			return nameConvention.GetName(iconIndex, isAnimated: isAnim);
		}
	}
}
