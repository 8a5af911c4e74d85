/*
 * Supplies reel icon scene objects and their sounds by icon index, with storage and loading left
 * to AbstractIconModel; this subclass only picks which stored object to return. Both constructors
 * pass a single animation name, and the shorter one assumes 33 icons.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine.View;

namespace ReelsEngine
{
	public class DefaultIconModel : AbstractIconModel
	{
		public DefaultIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName) :
			base(icons, soundsScene, nameConvention, new FastString[] { animationName }, 33)
		{
		}

		public DefaultIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName, int iconsCount) :
			base(icons, soundsScene, nameConvention, new FastString[] { animationName }, iconsCount)
		{
		}

		/// <summary>
		/// An animated request falls back to the static icon when no animated one is stored. For a
		/// standard dictionary, a miss in both yields null. reelIndex is not used here.
		/// </summary>
		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			SceneObject result;
			if (animated && AnimIcons.TryGetValue(iconIndex, out result))
			{
				return result;
			}
			StaticIcons.TryGetValue(iconIndex, out result);
			return result;
		}

		protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
		{
			BaseSoundSceneObject result;
			Sounds.TryGetValue(iconIndex, out result);
			return result;
		}
	}
}
