/*
 * Game318 icon model. It loads one sound per icon id, plus three bang sounds, from the sounds
 * scene, and picks an explode sound by icon category: special for scatters and wilds, hi or low
 * for the rest.
 */
using BRITEVEX.Machines.Slots.FreeFallSlot;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
namespace BRITEVEX.Machines.Slots.Games.Game318
{
	/// <summary>
	/// Class DiamondLifeIconModel, main icons in this game
	/// </summary>
	class DiamondLifeIconModel : FreeFallIconModel
	{
		private readonly List<int> _scatterIcons;
		private readonly List<int> _wildIcons;

		public DiamondLifeIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, List<int> scatterIcons, List<int> wildIcons, params FastString[] animNames)
			: base(icons, soundsScene, nameConvention, animNames)
		{
			_scatterIcons = scatterIcons;
			_wildIcons = wildIcons;
		}

		/// <summary>
		/// Looks up "&lt;sound name&gt;_0" for each of the 30 icon ids, then the special, hi and
		/// low sounds under keys 0, 1 and 2. This runs from the base constructor, before
		/// _scatterIcons and _wildIcons are assigned.
		/// </summary>
		protected override void CreateIconSounds(SceneObject soundsScene, IIconNameConvention nameConvention)
		{
			for (int i = 0; i < IconsCount; i++)
			{
				AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(nameConvention.GetSoundName(i) + "_0"), _iconSounds, i);
			}

			AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(DiamondLifeConst.SpecialSoundId), _bangSounds, 0);
			AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(DiamondLifeConst.HiIconSoundId), _bangSounds, 1);
			AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(DiamondLifeConst.LowIconSoundId), _bangSounds, 2);
		}

		/// <summary>
		/// Skips a missing scene object or one with no components, and uses only the first
		/// component, which is kept only if it is a sound. Dictionary.Add throws on a duplicate
		/// key, so each index must be added once.
		/// </summary>
		private void AddSoundToDictionaryIfExists(ComplexGameComponent soundParent, Dictionary<int, BaseSoundSceneObject> dict, int index)
		{
			if (soundParent == null || soundParent.Components.All.Count == 0)
			{
				return;
			}

			var obj = soundParent.Components.All[0] as BaseSoundSceneObject;
			if (obj != null)
			{
				dict.Add(index, obj);
			}
		}

		/// <summary>
		/// Gets the sound for the specified icon
		/// </summary>
		/// <returns>The icon sound or null if icon has no sounds.</returns>
		protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
		{
			BaseSoundSceneObject sound;
			_iconSounds.TryGetValue(iconIndex, out sound);

			return sound;
		}

		/// <summary>
		/// Example: a scatter or wild id maps to key 0; id 7 maps to 2 (low); id 6 maps to 1 (hi).
		/// The result is null if that bang sound was not found in the scene.
		/// </summary>
		public override BaseSoundSceneObject GetExplodeSound(int iconIndex)
		{
			int dictIndex;

			if (_scatterIcons.Contains(iconIndex) || _wildIcons.Contains(iconIndex))
			{
				dictIndex = DiamondLifeConst.SpecialSoundIndex;
			}
			else
			{
				dictIndex = iconIndex > DiamondLifeConst.MinLowIconId ? DiamondLifeConst.LowSoundIndex : DiamondLifeConst.HiSoundIndex;
			}

			BaseSoundSceneObject sound;
			_bangSounds.TryGetValue(dictIndex, out sound);

			return sound;
		}
	}
}
