/*
 * Builds a MojoMultiIconDividedModel from the icon and sound scenes; the public MultiIcons field
 * is read at that moment, so it must be assigned before then.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Editor;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	internal class MojoMultiIconDividedModelComponent : DividedIconModelComponent
	{
		public MultiIcon[] MultiIcons;

		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new MojoMultiIconDividedModel(icons, sounds, CreateIconNameConvention(), "", MultiIcons);
		}
	}
}
