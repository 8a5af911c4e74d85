/*
 * Builds this game's icon model: icon and sound paths are the base paths under fixed "icons/" and
 * "sounds/" prefixes, and the model is an anticipation icon model over the resolved icon and sound
 * scene objects.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
	internal class CloversBellsIconModelComponent : IconModelComponent
	{
		public override string IconsPath
		{
			// The base value is kept whole, so a base path of "x" becomes "icons/x".
			get { return "icons/" + base.IconsPath; }
		}

		public override string SoundsPath
		{
			get { return "sounds/" + base.SoundsPath; }
		}

		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new AnticipationIconModel(12, icons, sounds, CreateIconNameConvention(), FastString.Empty);
		}
	}
}
