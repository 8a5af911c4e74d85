/*
 * Supplies the game's icon model, built from the icons and sounds scene objects, the name
 * convention and an empty animation name.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game22
{
	internal class XtravaganzaIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new XtravaganzaIconModel(icons, sounds, CreateIconNameConvention(), (Evtero.FastString)"");
		}
	}
}
