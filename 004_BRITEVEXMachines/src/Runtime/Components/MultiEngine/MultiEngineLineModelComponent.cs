/*
 * Supplies one line model per reel engine, each built from that engine's polyline, reel-bounds and
 * symbol-bounds sheets plus a line width read from the scene. OnLoad loads the sheets by
 * formatting the templates with the engine index. OnInitialize replaces that array with configs
 * from CreateLineConfig and then builds each model; subclasses change the model type by overriding
 * CreateLineModel.
 */
using System.Collections.ObjectModel;
using Evtero;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Configs;
using SM.ReelsEngine;
using ReelsEngine.Lines;
using Evtero.Polyline;
using Evtero.Scene.V3;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineLineModelComponent : LineModelComponent
    {
        protected LineConfig[] LineConfigs;
        protected readonly MultiEngineReelConfigComponent _configComponent;

        /// <summary>
        /// Holds one entry per engine, in engine order; null until OnInitialize runs.
        /// </summary>
        public ReadOnlyCollection<ILineModel> LineModels { get; protected set; }

            private const string PolylineSheetTemplate = "polylineSheet_{0}.json";
            private const string ReelsBoundsTemplate = "reelsBounds_{0}.json";
            protected const string SymbolsBoundsTemplate = "symbolsBounds_{0}.json";
            private const string LineWidthTemplate = "line_width_{0}";


        public MultiEngineLineModelComponent(MultiEngineReelConfigComponent configComponent)
        {
            _configComponent = configComponent;
        }

        protected override void OnLoad()
        {
            LineConfigs = new LineConfig[_configComponent.EnginesCount];

            // For engine 1 the files are "polylineSheet_1.json", "reelsBounds_1.json" and
            // "symbolsBounds_1.json".
            for (var engineIndex = 0; engineIndex < _configComponent.EnginesCount; engineIndex++)
            {
                LineConfigs[engineIndex] = new LineConfig
                {
                    PolylineSheet = ResourceFactory.LoadPolylineSheet(string.Format(PolylineSheetTemplate, engineIndex)),
                    ReelsBounds = ResourceFactory.LoadPolylineSheet(string.Format(ReelsBoundsTemplate, engineIndex)),
                    SymbolsBounds = ResourceFactory.LoadPolylineSheet(string.Format(SymbolsBoundsTemplate, engineIndex))
                };
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnInitialize()
        {
            var scene = GameEnvironment.RootScene;
            var lineModels = new List<ILineModel>(_configComponent.EnginesCount);
            // The array from OnLoad is replaced by a fresh one; slot i is filled from
            // CreateLineConfig before CreateLineModel reads it in the same iteration.
            LineConfigs = new LineConfig[_configComponent.EnginesCount];

            for (int engineIndex = 0; engineIndex < _configComponent.EnginesCount; engineIndex++)
            {
                LineConfigs[engineIndex] = CreateLineConfig(engineIndex, scene);
                var lineWidth = GetLineWidth(scene, engineIndex);
                lineModels.Add(CreateLineModel(engineIndex, lineWidth));
            }

            LineModels = lineModels.AsReadOnly();
        }

        /// <summary>
        /// Reads LineConfigs[index], so it is valid only after that slot has been filled.
        /// </summary>
        protected virtual ILineModel CreateLineModel(int index, int lineWidth)
        {
            LineConfig config = LineConfigs[index];

            return new DefaultLineModel(config.PolylineSheet, config.SymbolsBounds, config.ReelsBounds, lineWidth);
        }

        protected static string GetIndexesResourceName(string resource, int index)
        {
            return string.Format(resource, index);
        }

        protected int GetLineWidth(AbstractNode scene, int index)
        {
            var node = scene.FindById(string.Format(LineWidthTemplate, index));
            // Falls back to 8 when no "line_width_{index}" node exists or its bounding width is 0;
            // otherwise the node's width is used, so a node 12 wide gives 12.
            int width = 8;
            if(node != null && node.BoundingRect.Width != 0)
            {
                width = node.BoundingRect.Width;
            }
            return width;
        }
    }
}
