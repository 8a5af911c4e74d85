/*
 * Supplies this game's icon model by overriding the factory hook so it builds a
 * MultiBonusIconModel from the icon and sound scenes and the naming convention from
 * CreateIconNameConvention.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared.Common.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	internal class StarsStarletsIconModelComponent : DividedIconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new MultiBonusIconModel(icons, sounds, CreateIconNameConvention(), string.Empty);
		}
	}
}
