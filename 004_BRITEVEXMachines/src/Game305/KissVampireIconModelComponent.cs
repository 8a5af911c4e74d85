/*
 * Supplies the game 305 icon model, built with the default name convention and an empty animation
 * name.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game305
{
	internal class KissVampireIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new KissVampireIconModel(icons, sounds, CreateIconNameConvention(), "");
		}
	}
}
