/*
 * Builds each engine's line model as a NoWinLinesLineModel from that engine's symbol bounds and
 * one shared "colorSheet.json", with an empty list as the last argument.
 */
using Evtero.Polyline;

using System.Collections.Generic;
using ReelsEngine.Lines;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineNoWinLinesLineModelComponent : MultiEngineLineModelComponent
    {
        private const string ColorSheetTemplateV3 = "colorSheet.json";

        private PolylineSheet _colorSheet;

        public MultiEngineNoWinLinesLineModelComponent(MultiEngineReelConfigComponent configComponent)
            :base(configComponent)
        {
        }

        protected override void OnInitialize()
        {
            // Loaded before base.OnInitialize because that call creates the models through
            // CreateLineModel, which reads this sheet.
            _colorSheet = ResourceFactory.LoadPolylineSheet(ColorSheetTemplateV3);
            base.OnInitialize();
        }

        protected override ILineModel CreateLineModel(int index, int lineWidth)
        {
            return new NoWinLinesLineModel(LineConfigs[index].SymbolsBounds, _colorSheet, lineWidth, new List<int>(0));
        }
    }
}
