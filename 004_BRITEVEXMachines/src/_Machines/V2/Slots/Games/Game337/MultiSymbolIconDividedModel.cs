/*
 * For one configured icon index, returns a per-reel wrapper scene instead of the regular icon when
 * the icon is not animated. The constructor finds each reel's icon by formatting the pattern with
 * the reel number and keeps the wrapper for that reel. Reels with no matching icon get no entry.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	public class MultiSymbolIconDividedModel : SymbolIconModel
	{
		#region Fields

		private readonly int _iconIndex;
		private readonly Dictionary<int, ReferenceModelSceneObject> _icons;

		#endregion

		#region Constructors

		/// <summary>
		/// Uses an icon count of 30.
		/// </summary>
		public MultiSymbolIconDividedModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, IList<Symbol> superSymbols, int iconIndex, string iconPattern, int reelsCount, params FastString[] animationNames) : this(iconsScene, soundsScene, 30, nameConvention, superSymbols, iconIndex, iconPattern, reelsCount, animationNames)
		{
		}

		public MultiSymbolIconDividedModel(SceneObject iconsScene, SceneObject soundsScene, int iconsCount, IIconNameConvention nameConvention, IList<Symbol> superSymbols, int iconIndex, string iconPattern, int reelsCount, params FastString[] animationNames)
			: base(iconsScene, soundsScene, iconsCount, nameConvention, superSymbols, animationNames)
		{
			_iconIndex = iconIndex;

			_icons = new Dictionary<int, ReferenceModelSceneObject>(reelsCount);

			for (var i = 0; i < reelsCount; i++)
			{
				var icon = iconsScene.FindById<SceneObject>(string.Format(iconPattern, i));
				if (icon == null)
					continue;

				// Hack! WTF! frak!
				var reference = new ReferenceModelSceneObject(icon.Game);
				var iconParent = icon.Parent as SceneObject;
				// The icon is moved under a new ReferenceModelSceneObject, which is then added to
				// the icon's former parent.
				iconParent.RemoveChild(icon);
				reference.AddChild(icon);
				iconParent.AddChild(reference);
				// Hack!
				_icons[i] = reference;
			}
		}

		#endregion

		#region Methods

		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			// Animated requests and all other indices fall through to the base model.
			return iconIndex == _iconIndex && !animated ? _icons[reelIndex] : base.GetIconInternal(reelIndex, iconIndex, animated);
		}

		#endregion
	}
}
