/*
 * Icon model that wraps each reel's bonus scene object in a reference object and returns that
 * wrapper for non-animated top-row requests; all other requests go to the default model.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game22
{
	internal class XtravaganzaIconModel : DefaultIconModel
	{
		const int ReelsCount = 5;
		private readonly Dictionary<int, ReferenceModelSceneObject> bonusIcons;
		public XtravaganzaIconModel(
		  SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName)
		   : base(icons, soundsScene, nameConvention, animationName)
		{
			// Looks up bonus_0 to bonus_4 and moves each one found under a new reference object
			// placed in its former parent.
			bonusIcons = new Dictionary<int, Evtero.Scene.ReferenceModelSceneObject>(ReelsCount);
			for (int i = 0; i < ReelsCount; i++)
			{
				var item = icons.FindById<SceneObject>((FastString)string.Format("bonus_{0}", i));
				if (item != null)
				{
					var reference = new ReferenceModelSceneObject(item.Game, null);
					var parent = item.Parent as SceneObject;
					parent.RemoveChild(item);
					reference.AddChild(item);
					parent.AddChild(reference);
					bonusIcons[i] = reference;
				}
			}
		}

		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			// A reel with no bonus object has no entry, so this lookup throws
			// KeyNotFoundException.
			if (iconIndex == 0 && !animated)
				return bonusIcons[reelIndex];
			else
				return base.GetIconInternal(reelIndex, iconIndex, animated);
		}
	}
}
