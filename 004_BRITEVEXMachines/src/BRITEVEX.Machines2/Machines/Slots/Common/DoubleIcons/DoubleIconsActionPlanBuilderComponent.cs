/*
 * Builds a DoubleIconsActionPlanBuilder when it initializes and installs it as the game's action
 * plan builder. Feature data given through InitData before initialization decides the doubled
 * icons. When that data has a "DoubleIds" entry, the parsed list is used. Otherwise the component
 * falls back to Params.DoubleIcons.
 */
using System.Collections.Generic;
using System.Linq;
using ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using ReelsEngine;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.DoubleIcons
{
    internal class DoubleIconsActionPlanBuilderComponent : ActionPlanBuilderComponent, IFeatureCore
    {
        private Dictionary<string, object> _data;
        private List<int> _doubleIds;

        protected override void OnInitialize()
        {
            DoubleIconsActionPlanBuilder actionPlanBuilder = new DoubleIconsActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                "",
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                _doubleIds ?? Params.DoubleIcons);
            
            // When _doubleIds came from the same data, the builder clears and refills that list
            // with the same ids. When the key is absent, the builder returns early and
            // Params.DoubleIcons stays unchanged.
            actionPlanBuilder.InitData(_data);

            GameEnvironment.ActionPlanBuilder = actionPlanBuilder;
        }

        public void InitData(Dictionary<string, object> data)
        {
            _data = data;
            // A null result makes OnInitialize fall back to Params.DoubleIcons.
            _doubleIds = data.ContainsKey("DoubleIds") ? data["DoubleIds"].GetIntArr().ToList() : null;
        }
    }

}
