/*
 * Builds the Game318 icon model from the params' scatter and wild ids and the game's name
 * convention.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
namespace BRITEVEX.Machines.Slots.Games.Game318
{
	internal class DiamondLifeIconModelComponent : DividedIconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			// Animation names are passed with the explode animation first and the regular
			// animation second.
			return new DiamondLifeIconModel(icons, sounds, CreateIconNameConvention(), Params.ScatterIcons, Params.WildIcons, DiamondLifeConst.ExplodeAnimationName, DiamondLifeConst.AnimationName);
		}
	}
}
