/*
 * Builds the game's DogShowSymbolIconModel from this component's icon and sound scenes, symbols,
 * icon index, pattern and reel count, and returns it as the icon model.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	internal class DogShowSymbolIconModelComponent : MultiIconDividedModelComponent
	{
		protected override IIconModel CreateIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject sounds)
		{
			return new DogShowSymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, IconIndex, IconPattern, ReelsCount, string.Empty);
		}
	}
}
