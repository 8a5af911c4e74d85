/*
 * Icon model component whose icon and sound paths sit under "icons/" and "sounds/" folders, and
 * which builds a MultiBonusIconModel from the loaded objects.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	internal class MultiBonusIconModelComponent : IconModelComponent
	{
		public override string IconsPath
		{
			get { return "icons/" + base.IconsPath; }
		}

		public override string SoundsPath
		{
			get { return "sounds/" + base.SoundsPath; }
		}

		protected override ReelsEngine.IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			// Passes an empty FastString as the last argument.
			return new MultiBonusIconModel(icons, sounds, CreateIconNameConvention(), (FastString)string.Empty);
		}
	}
}
