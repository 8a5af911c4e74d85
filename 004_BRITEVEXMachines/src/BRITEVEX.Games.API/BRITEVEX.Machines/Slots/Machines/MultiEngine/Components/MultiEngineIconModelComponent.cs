/*
 * Supplies icon models for a multi-engine slot. Every engine's entry in IconModels points to the
 * single environment icon model. When a factory has been set, CreateIconModel builds that model
 * from the symbols and long icons of all engines combined. InitData installs the factory: it takes
 * the maximum icon count and a mapping from high and low icons to their sound groups from feature
 * data, and falls back to the component's MaxIconCount with no mapping when the data has no count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Core.Config;
using Evtero.Scene.V3;
using Newtonsoft.Json;
using JsonParser;
using ReelsEngine;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using System;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineIconModelComponent : DividedIconModelComponent, IFeatureCore
	{
		protected readonly MultiEngineReelConfigComponent ConfigComponent;

		public ReadOnlyCollection<IIconModel> IconModels { get; protected set; }

		public MultiEngineIconModelComponent(MultiEngineReelConfigComponent configComponent)
		{
			ConfigComponent = configComponent;
		}
		
		protected override void OnInitialize()
		{
			base.OnInitialize();
            
			var iconModels = new List<IIconModel>();
			for (var index = 0; index < ConfigComponent.EnginesCount; index++)
			{
				// The same model instance is added once per engine, so all fields share one icon
				// model.
				iconModels.Add(GameEnvironment.IconModel);
			}
			IconModels = new ReadOnlyCollection<IIconModel>(iconModels);
		}

		protected override IIconModel CreateIconModel(AbstractNode icons, AbstractNode sounds)
		{
			if (IconModelFactory != null)
			{
				List<Symbol> symbols = new List<Symbol>();
				List<LongIcon> longIcons = new List<LongIcon>();
				// Symbols are appended in engine order, and nothing is removed when engines define
				// the same symbol.
				foreach(var slotsParam in ConfigComponent.SlotsParams)
				{
					symbols.AddRange(slotsParam.Symbols);
					longIcons.AddRange(slotsParam.LongIcons);
				}
				return IconModelFactory.Create(symbols, longIcons, icons, sounds);
			}
			return base.CreateIconModel(icons, sounds);
		}

        public void InitData(Dictionary<string, object> data)
        {
			int maxIconCount = MaxIconCount;

			List<KeyValuePair<int, int>> iconSoundMap = new List<KeyValuePair<int, int>>();
			// The presence of "maxIconCount" means the four icon and sound keys must also be
			// present, or the dictionary lookups throw.
			if (data.ContainsKey("maxIconCount"))
			{
				maxIconCount = Convert.ToInt32(data["maxIconCount"]);

				int[] highIcons = data["highIcons"].GetIntArr();
				int highIconsSoundMap = Convert.ToInt32(data["highIconsSoundMap"]);

				int[] lowIcons = data["lowIcons"].GetIntArr();
				int lowIconsSoundMap = Convert.ToInt32(data["lowIconsSoundMap"]);

				// Each icon becomes a pair of icon and sound-map value; for high icons 1 and 2
				// with a sound map of 7, the pairs are (1,7) and (2,7).
				foreach (int item in highIcons) iconSoundMap.Add(new KeyValuePair<int, int>(item, highIconsSoundMap));
				foreach (int item in lowIcons) iconSoundMap.Add(new KeyValuePair<int, int>(item, lowIconsSoundMap));
			}

			// Without the data keys, the factory gets the default MaxIconCount and an empty
			// mapping.
			SetIconModelFactory(
				new MappedIconModelFactory(new SymbolIconModelFactory(maxIconCount), null, iconSoundMap.ToArray()));

		}
	}
}
