/*
 * Creates the default icon model, then points the sound mapping of icons 13 to 17 at lower ids,
 * each offset by the same amount.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game300
{
	class DiamondsOfIndiaIconModelComponent : IconModelComponent
	{
		private readonly IList<int> _doubledIds = new[] {13, 14, 15, 16, 17};

		protected override IIconModel CreateIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject sounds)
		{
			int wildIndex;

			// The offset is the span of wild ids: wilds 2 to 6 give 4, so icon 13 uses sound 9 and
			// icon 17 uses 13.
			wildIndex = Params.WildIcons.Max() - Params.WildIcons.Min();

			var iconModel = new DefaultIconModel(icons, sounds, CreateIconNameConvention(), string.Empty);

			foreach (var id in _doubledIds)
			{
				iconModel.SoundsMapping[id] = id - wildIndex;
			}

			return iconModel;
		}
	}
}
