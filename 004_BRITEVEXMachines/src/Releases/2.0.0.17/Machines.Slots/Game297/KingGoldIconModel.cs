/*
 * Rebuilds the animations of the icons that turn wild. For each listed index that has an animated
 * icon, the wrapper's named and repeated actions are dropped. The inner icon's default, blink and
 * static animations are then registered on both icon and wrapper under the names transition, blink
 * and static.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero;
	using Evtero.Actions;
	using Evtero.Scene;

	using ReelsEngine;

	using System.Collections.Generic;

	internal class KingGoldIconModel : DefaultIconModel
	{
		public KingGoldIconModel(
			SceneObject icons, 
			SceneObject soundsScene, 
			IIconNameConvention nameConvention, 
			FastString animationName, 
			List<int> iconsToBecomeWild)
			: base(icons, soundsScene, nameConvention, animationName)
		{
			foreach (var index in iconsToBecomeWild)
			{
				ProcessGoldTransitions(index, animationName);
			}
		}

		private void ProcessGoldTransitions(int index, FastString animationName)
		{
			SceneObject animIcon;
			// Indexes with no animated icon are skipped silently.
			if (AnimIcons.TryGetValue(index, out animIcon))
			{
				var iconWrap = (ReferenceModelSceneObject)animIcon;

				iconWrap.Actions.Remove(animationName);
				iconWrap.Actions.Remove("repeated");

				// The wrapper's first component is taken to be the icon scene object; the cast
				// throws if it is another type.
				var icon = (SceneObject)iconWrap.Components.All[0];
				CollectGoldTransitionActions(icon, iconWrap, "default", "transition");
				CollectGoldTransitionActions(icon, iconWrap, "blink", "blink");
				CollectGoldTransitionActions(icon, iconWrap, "static", "static");
			}
		}

		private void CollectGoldTransitionActions(
			SceneObject icon, ReferenceModelSceneObject wrap, FastString animName, FastString newAnimName)
		{
			var action = icon.CollectParallelAction(animName);

			// Removing the old entry first lets blink and static be re-added under the same name
			// they had.
			icon.Actions.Remove(animName);
			icon.Actions.Add(newAnimName, action);
			wrap.Actions.Add(newAnimName, action);
		}
	}
}
