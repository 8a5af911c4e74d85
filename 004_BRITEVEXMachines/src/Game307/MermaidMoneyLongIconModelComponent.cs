/*
 * Supplies a long-icon model for game 307, using the long-icon list and a single empty animation
 * name.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	internal class MermaidMoneyLongIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			// The FastString array holds one empty name, matching the empty animation names used
			// by the other game 307 components.
			return new LongIconModel(icons, sounds, CreateIconNameConvention(), Params.LongIcons, new FastString[] { "" });
		}
	}
}
