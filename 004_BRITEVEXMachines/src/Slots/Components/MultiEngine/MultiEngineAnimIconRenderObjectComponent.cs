/*
 * Builds one animated icon render object per reel engine, attached through MultiEngineUtils under
 * scene nodes named from the engine index, and exposes them as a read-only list. Icon comparer
 * factories can be registered per engine index. CreateIconRenderObject uses them to set that
 * engine's icon draw order and falls back to the default otherwise. InitData passes a data
 * dictionary to a config builder sized to the engine count, which applies its settings back to
 * this component.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.UI;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineAnimIconRenderObjectComponent : AnimIconRenderObjectComponent, IIconRenderObjectComponent,
        IFeatureCore
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;

        /// <summary>
        /// Null until OnInitialize runs. The position in the list is the engine index.
        /// </summary>
        public ReadOnlyCollection<IReelsIconsObject> AnimIconRenderObjects { get; private set; }

        private Dictionary<int, IIconComparerFactory> _enginesIconComparerFactories =
            new Dictionary<int, IIconComparerFactory>();

        public MultiEngineAnimIconRenderObjectComponent(Game game, MultiEngineReelConfigComponent configComponent)
            : base(game)
        {
            ConfigComponent = configComponent;
        }

        public void SetIconComparerFactory(int engineIndex, IIconComparerFactory iconComparerFactory)
        {
            // Dictionary.Add throws ArgumentException if the engine index is already registered.
            // The dictionary is read only when render objects are created, so a later registration
            // does not affect objects already built.
            _enginesIconComparerFactories.Add(engineIndex, iconComparerFactory);
        }

        protected override void OnInitialize()
        {
            var iconRenderObjects = new List<IReelsIconsObject>(ConfigComponent.EnginesCount);
            for (var i = 0; i < ConfigComponent.EnginesCount; i++)
            {
                // The engine index i is passed together with two name templates that hold a {0}
                // placeholder, for example "slot_start_1" and "anim_icons_holder_1" for engine 1.
                iconRenderObjects.Add(MultiEngineUtils.AppendIconsSceneObject(GameEnvironment.RootScene,
                    CreateIconRenderObject, "slot_start_{0}", "anim_icons_holder_{0}",
                    i));
            }

            AnimIconRenderObjects = new ReadOnlyCollection<IReelsIconsObject>(iconRenderObjects);
        }

        protected virtual IconsSceneObject CreateIconRenderObject(int index)
        {
            // The index is treated as an engine index. An engine without a registered factory gets
            // an IconsSceneObject with its default draw order.
            if (_enginesIconComparerFactories.ContainsKey(index))
            {
                return new IconsSceneObject(Game)
                {
                    IconDrawOrderComparer = _enginesIconComparerFactories[index].Create(Params)
                };
            }

            return new IconsSceneObject(Game);
        }

        public void InitData(Dictionary<string, object> data)
        {
            var configBuilder = new MultiEngineIconRenderConfigBuilder(ConfigComponent.EnginesCount);
            configBuilder.ApplyConfig(data, this);
        }
    }
}
