/*
 * Builds one icon model per reel engine from per-engine config. InitData turns each
 * "iconModelConfigs" entry into a MappedIconModelFactory around one shared default factory,
 * keeping list order, so entry i serves engine i. OnInitialize then loads the shared icon and
 * sound containers and asks factory i for engine i's model from that engine's slot params.
 * InitData must therefore run first, with at least EnginesCount entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineIconModelPerGameFieldComponent : MultiEngineIconModelComponent, IFeatureCore
    {
        /// <summary>
        /// Indexed by engine index; OnInitialize reads entries 0 to EnginesCount - 1, so a shorter
        /// array throws IndexOutOfRangeException there.
        /// </summary>
        public IIconModelFactory[] IconModelFactories;

        public MultiEngineIconModelPerGameFieldComponent(MultiEngineReelConfigComponent configComponent) : base(configComponent)
        {
        }

        public void InitData(Dictionary<string, object> data)
        {
            var maxIconCount = Convert.ToInt32(data["maxIconCount"]);
            // Every engine's factory wraps this same instance; only the mapping and the long-icon
            // list differ per engine.
            var defaultIconFactory = new SingleIconModelFactory(new SymbolIconModelFactory(maxIconCount, 0, null));
            var iconModelFactories = (from item in ((List<Dictionary<string, object>>)data["iconModelConfigs"].ParseJArray())
                      select GetIconModelFactory(item, defaultIconFactory)).ToArray();
            IconModelFactories = iconModelFactories;
        }

        protected override global::ReelsEngine.IIconModel CreateIconModel(AbstractNode icons, AbstractNode sounds)
        {
            // Rejects the base class's single-factory path so icon models come only from the
            // per-engine array.
            if (IconModelFactory != null)
            {
                throw new InvalidOperationException("Use IconModelFactories instead of IconModelFactory");
            }

            return base.CreateIconModel(icons, sounds);
        }

        protected override void OnInitialize()
        {
            GameEnvironment.Icons = (ContainerNode)Resources.Get(IconsPath);
            GameEnvironment.Sounds = (ContainerNode)Resources.Get(SoundsPath);

            // Only the sounds container joins the scene; the icons container goes to the
            // factories.
            GameEnvironment.RootScene.AddChild(GameEnvironment.Sounds);

            var iconModels = new List<global::ReelsEngine.IIconModel>();
            for (var engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; engineIndex++)
            {
                var slotParams = ConfigComponent.SlotsParams[engineIndex];
                iconModels.Add(IconModelFactories[engineIndex].Create(slotParams.Symbols, slotParams.LongIcons, GameEnvironment.Icons, GameEnvironment.Sounds));
            }

            IconModels = iconModels.AsReadOnly();
            // Code that reads the single GameEnvironment.IconModel sees engine 0's model.
            GameEnvironment.IconModel = IconModels.First();
        }

        private IIconModelFactory GetIconModelFactory(Dictionary<string, object> data, SingleIconModelFactory singleIconModelFactory)
        {
            // Holds (icon id, sound id) pairs, high icons first: highIcons [1,2] with
            // highIconsSoundMap 7 and lowIcons [5] with lowIconsSoundMap 3 give (1,7), (2,7),
            // (5,3).
            var longIconIds = new List<KeyValuePair<int, int>>();

            var highIconIds = data["highIcons"].GetIntArr();
            var highSoundId = data["highIconsSoundMap"].Int();

            var lowIconIds = data["lowIcons"].GetIntArr();
            var lowSoundId = data["lowIconsSoundMap"].Int();

            foreach (var highIndex in highIconIds)
            {
                longIconIds.Add(new KeyValuePair<int, int>(highIndex, highSoundId));
            }

            foreach (var lowIndex in lowIconIds)
            {
                longIconIds.Add(new KeyValuePair<int, int>(lowIndex, lowSoundId));
            }

            // Optional: without an "iconMapping" key the factory receives null; otherwise each
            // entry's "key" and "value" become one pair, in list order.
            KeyValuePair<int, int>[] iconToSymbolIndexMapping = data.ContainsKey("iconMapping") ? ((List<Dictionary<string, object>>)data["iconMapping"].ParseJArray()).
                Select(item => new KeyValuePair<int, int>(item["key"].Int(), item["value"].Int())).ToArray() : null;

            return new MappedIconModelFactory(singleIconModelFactory, iconToSymbolIndexMapping, longIconIds.ToArray());
        }
    }
}
