/*
 * Supplies this game's icon model: an AnticipationIconModel built from the icon and sound scene
 * objects and the component's own icon name convention, with the remaining constructor arguments
 * fixed.
 */
using ReelsEngine;
using Evtero;
using Evtero.Scene;
using ReelsEngine.SoundData;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Resources;
using ReelsEngine.Configuration;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using ReelsEngine.SpecialView;
using Evtero.Actions;
using ReelsEngine.Components;
using ReelsEngine.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame;
using Evtero.Common;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Shared.Configs;
using SYDENOR.Common.Logging;
using BRITEVEX.Common.Logging;


namespace BRITEVEX.Machines.Slots.Games.Game25
{
	class FortuneFilesIconModelComponent : DividedIconModelComponent
	{
		#region implemented abstract members of DividedIconModelComponent
		/// <summary>
		/// The first argument is always 0 and the last is an empty name, whatever the scene
		/// contents.
		/// </summary>
		protected override IIconModel CreateIconModel (SceneObject icons, SceneObject sounds)
		{
			return new AnticipationIconModel (0, icons, sounds, CreateIconNameConvention (), (FastString)"");
		}
		#endregion
	}

}
