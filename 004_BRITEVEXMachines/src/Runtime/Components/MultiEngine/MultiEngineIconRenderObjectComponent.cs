/*
 * Creates one icon scene object per reel engine and lets config choose each engine's icon draw
 * order. InitData passes the config to MultiEngineIconRenderConfigBuilder, which calls
 * SetIconComparerFactory for some engine indices. OnInitialize then builds the objects through
 * MultiEngineUtils, with CreateIconRenderObject as the factory, so InitData has to run first for
 * the comparers to apply.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts;
using Evtero.Scene.V3;
using Evtero.Graphics.Content;
using BRITEVEX.Machines.Services;
using SM.ReelsEngine;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineIconRenderObjectComponent : IconRenderObjectComponent, IIconRenderObjectComponent, IFeatureCore
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;

        public ReadOnlyCollection<IReelsIconsObject> IconRenderObjects { get; private set; } 

        /// <summary>
        /// Keyed by engine index; engines without an entry draw with DrawIconsTogetherComparer.
        /// </summary>
        private Dictionary<int, IIconComparerFactory> _enginesIconComparerFactories = new Dictionary<int, IIconComparerFactory>();

        public MultiEngineIconRenderObjectComponent(Evtero.Game game, MultiEngineReelConfigComponent configComponent) : base(game)
        {
            ConfigComponent = configComponent;
        }

        public void SetIconComparerFactory(int engineIndex, IIconComparerFactory iconComparerFactory)
        {
            // Dictionary.Add throws ArgumentException if the same engine index is registered
            // twice.
            _enginesIconComparerFactories.Add(engineIndex, iconComparerFactory);
        }

        protected override void OnInitialize()
        {
            var iconRenderObjects = new List<IReelsIconsObject>(ConfigComponent.EnginesCount);
            for (var engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; engineIndex++)
            {
                // Both templates are formatted with the engine index to name that engine's scene
                // nodes, such as "slot_start_2" and "icons_holder_2" for engine 2.
                iconRenderObjects.Add(MultiEngineUtils.AppendIconsSceneObject(GameEnvironment.RootScene, CreateIconRenderObject, "slot_start_{0}", "icons_holder_{0}", engineIndex));
            }

            IconRenderObjects = iconRenderObjects.AsReadOnly();
        }

        protected virtual IconsSceneObject CreateIconRenderObject(int index)
        {
            if (_enginesIconComparerFactories.ContainsKey(index))
            {
                // The factory receives the component's Params at the moment the object is created.
                return new IconsSceneObject(Game) { IconDrawOrderComparer = _enginesIconComparerFactories[index].Create(Params) };
            }

            return new IconsSceneObject(Game) { IconDrawOrderComparer = new DrawIconsTogetherComparer() };
        }

        public void InitData(Dictionary<string, object> data)
        {
            var initializer = new MultiEngineIconRenderConfigBuilder(ConfigComponent.EnginesCount);
            initializer.ApplyConfig(data, this);
        }
    }
}
