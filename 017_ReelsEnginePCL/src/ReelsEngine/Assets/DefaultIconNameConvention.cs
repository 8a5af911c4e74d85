/*
 * Builds asset names by appending the icon index to a prefix: for example, prefix "icon_" and
 * index 3 give "icon_3".
 */
namespace ReelsEngine
{
	public class DefaultIconNameConvention : IIconNameConvention
	{
		private readonly string _staticPattern;
		private readonly string _animatedPattern;
		
		public DefaultIconNameConvention(string staticPattern, string animatedPattern)
		{
			this._staticPattern = staticPattern;
			this._animatedPattern = animatedPattern;
		}
		
		public string GetName(int iconIndex, bool isAnimated)
		{
			if (isAnimated)
			{
				return _animatedPattern + iconIndex;
			}
			else
			{
				return _staticPattern + iconIndex;
			}
		}
		
		/// <summary>
		/// Uses the static prefix, so a sound has the same name as the static icon.
		/// </summary>
		public string GetSoundName(int iconIndex)
		{
			return _staticPattern + iconIndex;
		}
	}
}
