/*
 * Icon model for game 341 that builds a SymbolIconModel from the icon and sound scene objects, the
 * icon naming convention, the configured symbols and a one-element array holding an empty string.
 */
using Evtero;
using Evtero.Animation.Infra;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero.SceneV2.Controls;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
	internal class AmericanEagleIconModelComponent : DividedIconModelComponent
	{
		protected override IIconModel CreateIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject sounds)
		{
			return new SymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols,
				new FastString[] { string.Empty });
		}
	}
}
