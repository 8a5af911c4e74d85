/*
 * Marked obsolete. Instead of the single shared environment model, it gives every engine its own
 * default icon model built from the scene's icon and sound nodes. It first runs the base
 * initialization and then replaces the IconModels collection with these per-engine models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	[System.Obsolete("use MultiEngineIconModelComponent")]
	internal class MultiEngineIconModelComponentOld : MultiEngineIconModelComponent
	{
		public MultiEngineIconModelComponentOld(MultiEngineReelConfigComponent configComponent)	: base(configComponent)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
            
			var iconModels = new List<IIconModel>();
			for (var index = 0; index < ConfigComponent.EnginesCount; index++)
			{
				iconModels.Add(CreateIconModel(index, SceneObjectNode.AsNode(GameEnvironment.Icons), SceneObjectNode.AsNode(GameEnvironment.Sounds)));
			}
			IconModels = new ReadOnlyCollection<IIconModel>(iconModels);
		}

		protected virtual IIconModel CreateIconModel(int index, AbstractNode icons, AbstractNode sounds)
		{
			// The engine index is not used, so every engine gets an equal model: default naming,
			// an empty string argument and the component's MaxIconCount.
			return new DefaultIconModel(icons, sounds, CreateIconNameConvention(), string.Empty, MaxIconCount);
		}
	}
}
