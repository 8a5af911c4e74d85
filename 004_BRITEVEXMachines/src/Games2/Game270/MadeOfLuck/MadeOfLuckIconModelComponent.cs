/*
 * Creates the icon model with an empty animation name and five reels, so wrappers for scatter_0 to
 * scatter_4 are looked up.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new MadeOfLuckIconModel(icons, sounds, CreateIconNameConvention(), "", 5);
		}
	}
}
