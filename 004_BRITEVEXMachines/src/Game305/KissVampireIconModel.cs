/*
 * Icon model for game 305 that rebuilds the animation entries for the icons listed in _lowIcons.
 * Each found animation icon is wrapped in a ReferenceModelSceneObject inserted between the icon
 * and its parent. The wrapper is registered in AnimIcons, and its animation is replaced by a
 * double repeat plus a separate "repeated" action.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game305
{
	internal class KissVampireIconModel : DefaultIconModel
	{
		private readonly List<int> _lowIcons = new List<int> { 8, 9, 10, 11 };

		public KissVampireIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName)
			: base(icons, soundsScene, nameConvention, animationName)
		{
			foreach (var lowIcon in _lowIcons)
			{
				// The entry is removed before the lookup, so an icon whose animation object is not
				// found ends up with no AnimIcons entry at all.
				AnimIcons.Remove(lowIcon);
				var animationIcon = icons.FindById<SceneObject>(nameConvention.GetName(lowIcon, true));
				if (animationIcon != null)
				{
					var model = new ReferenceModelSceneObject(animationIcon.Game);
					var parent = (SceneObject) animationIcon.Parent;
					// The icon is moved under the new wrapper, and the wrapper takes its place
					// under the original parent. The wrapper is appended after the parent's other
					// children.
					parent.RemoveChild(animationIcon);
					model.AddChild(animationIcon);
					parent.AddChild(model);

					CollectLowIconsActions(model, animationName);
					AnimIcons.Add(lowIcon, model);
				}
			}
		}

		private void CollectLowIconsActions(SceneObject icon, FastString animName)
		{
			// The parallel action must be collected before the named action is removed, because it
			// is rebuilt from the same name.
			var animationSequence = icon.CollectParallelAction(animName);
			icon.Actions.Remove(animName);
			// The animation name now plays the collected sequence twice, while "repeated" wraps
			// the same sequence with no count.
			icon.Actions.Add(animName, new RepeatAction(animationSequence, 2));
			icon.Actions.Add("repeated", new RepeatAction(animationSequence));
		}
	}
}
