/*
 * Builds the icon model with an empty animation name and the helper's list of icons that turn
 * wild.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Scene;

	using ReelsEngine;

	using BRITEVEX.Machines.Slots.Components;

	internal class KingGoldIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new KingGoldIconModel(icons, sounds, CreateIconNameConvention(), "", KingGoldHelper.IconsToBecomeWild);
		}
	}
}
