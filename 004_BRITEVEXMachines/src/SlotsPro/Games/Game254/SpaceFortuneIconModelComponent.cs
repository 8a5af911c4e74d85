/*
 * Replaces the inherited prefixed paths with fixed icon and sound object paths.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game254
{
	internal class SpaceFortuneIconModelComponent : MultiBonusIconModelComponent
	{
		public override string IconsPath
		{
			// Does not call base, so the parent's folder prefix is not added a second time.
			get { return "icons/icons.object"; }
		}

		public override string SoundsPath
		{
			get { return "sounds/sound.object"; }
		}
	}
}
