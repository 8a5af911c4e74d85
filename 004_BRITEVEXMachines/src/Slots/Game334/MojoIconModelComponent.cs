/*
 * Builds a MojoMultiSymbolIconDividedModel instead of the parent's model, passing the slot's
 * symbol list, the inherited MultiIcons field and a one-element name array.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Editor;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	internal class MojoIconModelComponent : MojoMultiIconDividedModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new MojoMultiSymbolIconDividedModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, MultiIcons, new FastString[]{ "" });
		}
	}
}
