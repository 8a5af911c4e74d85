/*
 * Icon model that wraps each reel's scene object with id "scatter_{i}" in a
 * ReferenceModelSceneObject. Non-animated requests for the bonus icon return that reel's wrapper.
 * Every other request goes to the base model.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckIconModel : DefaultIconModel
	{
		/// <summary>
		/// Keyed by reel index from 0 to reelsCount - 1; an entry is null when the scene has no
		/// object with that id.
		/// </summary>
		private readonly Dictionary<int, ReferenceModelSceneObject> _scatterIcons;

		public MadeOfLuckIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName, int reelsCount)
			: base(icons, soundsScene, nameConvention, animationName)
		{
			_scatterIcons = new Dictionary<int, ReferenceModelSceneObject>(reelsCount);
			for (int i = 0; i < reelsCount; i++)
			{
				var scatterWrap = CreateWrap(icons, $"scatter_{i}");
				_scatterIcons[i] = scatterWrap;
			}
		}

		private ReferenceModelSceneObject CreateWrap(SceneObject icons, string id)
		{
			var scatter = icons.FindById<SceneObject>(id);
			if (scatter == null)
			{
				return null;
			}
			var wrap = new ReferenceModelSceneObject(scatter.Game, null);
			var parent = (SceneObject)scatter.Parent;
			// Reparenting puts the wrapper between the scatter object and its old parent, so the
			// wrapper is what callers get.
			parent.RemoveChild(scatter);
			wrap.AddChild(scatter);
			parent.AddChild(wrap);
			return wrap;
		}

		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			if (animated)
			{
				return base.GetIconInternal(reelIndex, iconIndex, animated);
			}
			switch (iconIndex)
			{
				case App1Constants.KATBonusIconID:
					// A reelIndex outside 0 to reelsCount - 1 throws KeyNotFoundException, and a
					// missing scatter yields null.
					return _scatterIcons[reelIndex];
				default:
					return base.GetIconInternal(reelIndex, iconIndex, animated);
			}
		}
	}
}
