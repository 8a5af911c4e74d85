/*
 * Creates the default icon model and calls MapAll with the lowest and highest configured wild ids;
 * wilds 10, 12 and 11 give MapAll(10, 12).
 */
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
	class JaguarQueensIconModelComponent : IconModelComponent
	{
		protected override IIconModel CreateIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject sounds)
		{
			var wildIndex = Params.WildIcons.Min();
			var wildLastIndex = Params.WildIcons.Max();

			var iconModel = new DefaultIconModel(icons, sounds, CreateIconNameConvention(), string.Empty);

			iconModel.MapAll(wildIndex, wildLastIndex);

			return iconModel;
		}
	}
}
