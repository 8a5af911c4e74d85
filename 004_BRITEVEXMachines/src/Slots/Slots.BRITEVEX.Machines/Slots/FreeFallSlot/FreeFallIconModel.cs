/*
 * Base icon model for free-fall slots: the constructor passes a fixed count of 30 icons to the
 * base and then calls the abstract CreateIconSounds, so each subclass fills the two sound
 * dictionaries while the object is being built. Icons are looked up by icon index alone, not by
 * reel. Explode sounds come from _bangSounds, and GetSound always returns null.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
namespace BRITEVEX.Machines.Slots.FreeFallSlot
{
	internal abstract class FreeFallIconModel : AbstractIconModel
	{
		protected const int IconsCount = 30;

		protected readonly Dictionary<int, BaseSoundSceneObject> _bangSounds = new Dictionary<int, BaseSoundSceneObject>();
		protected readonly Dictionary<int, BaseSoundSceneObject> _iconSounds = new Dictionary<int, BaseSoundSceneObject>();

		protected FreeFallIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, params FastString[] animNames)
			: base(icons, soundsScene, nameConvention, animNames, IconsCount)
		{
			// Runs before the derived constructor body, so implementations must not rely on fields
			// that the subclass constructor assigns; the dictionaries are already created by their
			// initializers.
			CreateIconSounds(soundsScene, nameConvention);
		}

		protected abstract void CreateIconSounds(SceneObject soundsScene, IIconNameConvention nameConvention);

		protected override BaseSoundSceneObject GetSound(SceneObject sound)
		{
			return null;
		}

		/// <summary>
		/// The reel index is ignored, so the same icon object is returned for every reel; an index
		/// with no entry yields null.
		/// </summary>
		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			SceneObject icon;
			if (animated)
			{
				AnimIcons.TryGetValue(iconIndex, out icon);
			}
			else
			{
				StaticIcons.TryGetValue(iconIndex, out icon);
			}

			return icon;
		}

		/// <summary>
		/// Returns null when no bang sound was registered under this key.
		/// </summary>
		public virtual BaseSoundSceneObject GetExplodeSound(int iconIndex)
		{
			BaseSoundSceneObject sound;
			_bangSounds.TryGetValue(iconIndex, out sound);

			return sound;
		}
	}
}
