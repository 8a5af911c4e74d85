using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoIconModelComponent : IconModelComponent
	{
		/// <summary>
		/// Uses an empty animation name and bonus icon index 0, and takes the scatter icon index
		/// from the first configured scatter.
		/// </summary>
		protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
		{
			return new HippieHippoIconModel(icons, sounds, CreateIconNameConvention(), "", GameEnvironment.ReelConfig.ReelCount, 0, Params.ScatterIcons[0]);
		}
	}
}
