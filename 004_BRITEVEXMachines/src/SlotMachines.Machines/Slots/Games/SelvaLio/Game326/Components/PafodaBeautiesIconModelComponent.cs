/*
 * Builds the game's icon model as a SymbolIconModel from the icon and sound scene nodes, the
 * naming convention and the configured symbols, plus a one-element FastString array.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesIconModelComponent : IconModelComponent
	{
		#region Methods
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new SymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, new FastString[] { "" });
		}
		#endregion
	}
}
