/*
 * Collects one layout entry per reel engine (its top-left cell in a shared field, its slot
 * parameters and its win-line range) and turns the entries into reel configs, slot params and
 * field-to-engine cell mappings. Entries come from AddEngineConfig, either called directly or
 * through InitData. All entries must be added before ReelMappings is first read, because the
 * mappings and the field size are computed once by a lazy build. OnInitialize then builds one reel
 * config per engine from scene nodes. Engine indices are expected to run from 0 to count-1 with no
 * gaps, because both the mapping build and the slot-param lookup search by index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Utils;
using BRITEVEX.Machines.Slots.Info;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using Size = Evtero.Size;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineReelConfigComponent : ReelConfigComponent, IFeatureCore
    {
        /// <summary>
        /// Kept in insertion order; a list position need not match its GameFieldId.
        /// </summary>
        private readonly List<ReelConfigInfo> _reelconfigInfo;
        private readonly Lazy<IReadOnlyList<MultiEngineReelMapping>> _reelMappings;
        /// <summary>
        /// Filled by CalculateFieldSize during the lazy mapping build, so it holds the default
        /// value until ReelMappings is first read.
        /// </summary>
        private Size _fieldSize;
        public virtual int EnginesCount
        {
            get { return _reelconfigInfo.Count; }
        }
        public virtual Size FieldSize
        {
            get { return _fieldSize; }
        }
        public IReadOnlyList<IReelsConfig> ReelConfigs { get; private set; }
        public IReadOnlyList<SlotParams> SlotsParams { get; private set; }
        public IReadOnlyList<IGameConfig> GameConfigs { get; private set; }
        public IReadOnlyList<MultiEngineReelMapping> ReelMappings
        {
            get { return _reelMappings.Value; }
        }

        public MultiEngineReelConfigComponent()
        {
            _reelconfigInfo = new List<ReelConfigInfo>();
            _reelMappings = new Lazy<IReadOnlyList<MultiEngineReelMapping>>(BuildMapping);
        }

        public void AddEngineConfig(int engineIndex, int topRow, int leftColumn, SlotParams slotParams, WinLinesMapping winLinesMapping)
        {
            // Duplicate engine indices are rejected so each lookup by GameFieldId finds a single
            // entry.
            if (_reelconfigInfo.Any(c => c.GameFieldId == engineIndex))
            {
                throw new InvalidOperationException(string.Format("Engine {0} is already configured", engineIndex));
            }

            _reelconfigInfo.Add(new ReelConfigInfo(engineIndex, topRow, leftColumn, slotParams, winLinesMapping));
        }

        public override WinLinesMapping[] GetWinLinesMapping()
        {
            // Ordered by insertion, not by engine index.
            return _reelconfigInfo.Select(mapping => mapping.WinLinesMapping).ToArray();
        }

        protected override void OnInitialize()
        {
            var configs = new List<IReelsConfig>(EnginesCount);
            var videoInfos = new List<SlotParams>(EnginesCount);
            // Relies on engines being numbered 0..EnginesCount-1; DefineSlotParams throws from
            // First when an index is absent.
            for (int i = 0; i < EnginesCount; i++)
            {
                var videoInfo = DefineSlotParams(i);
                videoInfos.Add(videoInfo);
                configs.Add(CreateReelConfig(i, videoInfo));
            }

            ReelConfigs = new ReadOnlyCollection<IReelsConfig>(configs);
            SlotsParams = new ReadOnlyCollection<SlotParams>(videoInfos);
            GameConfigs = new ReadOnlyCollection<IGameConfig>(GameEnvironment.GameConfigs);
        }

        protected virtual IReadOnlyList<MultiEngineReelMapping> BuildMapping()
        {
            var result = new List<MultiEngineReelMapping>();
            CalculateFieldSize();

            // Walks indices 0..Count-1 rather than the list itself, so results are ordered by
            // engine index; e.g. entries added as 1 then 0 still yield mapping 0 first, while
            // entries 0 and 2 throw for the absent 1.
            for (int i = 0; i < _reelconfigInfo.Count; i++)
            {
                var index = i;
                var reelconfigInfo = _reelconfigInfo.Where(c => c.GameFieldId == index).FirstOrDefault();

                if (reelconfigInfo == null)
                {
                    throw new InvalidOperationException(string.Format("Configuration for engine {0} is missed", index));
                }

                SlotParams param = reelconfigInfo.SlotParams;
                // The rectangle is x = left column, y = top row, width = columns, height = rows,
                // all in field cells.
                Rectangle bounds = new Rectangle(reelconfigInfo.LeftColumn, reelconfigInfo.TopRow, param.SlotColumns, param.SlotRows);
                result.Add(new MultiEngineReelMapping(bounds, _fieldSize, reelconfigInfo.WinLinesMapping));
            }

            return result;
        }

        protected virtual SlotParams DefineSlotParams(int index)
        {
            return _reelconfigInfo.First(c => c.GameFieldId == index).SlotParams;
        }

        internal SlotParams GetSlotParams(int index)
        {
            return DefineSlotParams(index);
        }

        internal SlotParams GetSlotParams()
        {
            return DefineSlotParams(_reelconfigInfo.First().GameFieldId);
        }

        protected virtual IReelsConfig CreateReelConfig(int index, SlotParams parameters)
        {
            // Scene nodes are found by engine-suffixed names, and the start and end markers give
            // the span from which the symbol size is computed.
            var holder = GameEnvironment.RootScene.BfSearch(string.Format("icons_holder_{0}", index));
            var start = holder.BfSearch(string.Format("slot_start_{0}", index));
            var end = holder.BfSearch(string.Format("slot_end_{0}", index));
            var symbolSize = ReelConfigUtils.SymbolSizeCalc(start, end, parameters.SlotColumns, parameters.SlotRows);

            // The longest symbol height comes from Symbols, else from LongIcons lengths, else -1,
            // which makes the offset below zero.
            int longestSymbol = parameters.Symbols != null && parameters.Symbols.Count > 0
                ? parameters.Symbols.Max(p => p.Height)
                : parameters.LongIcons != null && parameters.LongIcons.Count > 0 ? parameters.LongIcons.Max(p => p.Length) : -1;

            // The offset shifts the strip up by one symbol more than the longest symbol; e.g. a
            // longest symbol of 2 and a symbol height of 100 give Offset Y = -300.
            return new DefaultReelsConfig(new Vector2D(symbolSize.X * parameters.SlotColumns, symbolSize.Y * parameters.SlotRows), symbolSize, parameters.SlotColumns, parameters.SlotRows)
            {
                Offset = new Vector2D(0, -(longestSymbol + 1) * symbolSize.Y)
            };
        }

        private void CalculateFieldSize()
        {
            if (_reelconfigInfo.Count == 0)
            {
                throw new InvalidOperationException("There are no registered configs. AddEngineConfig should be called to fix it");
            }

            // The field size is the farthest right and bottom edge over all engines; e.g. a 5x3
            // engine at (0,0) and another 5x3 engine at left column 5 give a 10x3 field.
            _fieldSize = new Size(
                _reelconfigInfo.Max(c => c.LeftColumn + c.SlotParams.SlotColumns),
                _reelconfigInfo.Max(c => c.TopRow + c.SlotParams.SlotRows));
        }

        public void InitData(Dictionary<string, object> data)
        {
            // Without the ReelsConfigs key nothing is added, and configs must come from
            // AddEngineConfig.
            if (data == null || !data.ContainsKey("ReelsConfigs"))
                return;

            var reelsConfigs = data["ReelsConfigs"].ParseJArray();
            // The array position becomes the engine index, so entries are numbered from 0 without
            // gaps.
            for (var i = 0; i < reelsConfigs.Count(); i++)
            {
                var reelConfig = reelsConfigs[i];
                this.AddEngineConfig(i, reelConfig["topRow"].Int(), reelConfig["leftColumn"].Int(),
                    new SlotParams(reelConfig["rows"].Int(), reelConfig["columns"].Int(), reelConfig["wildIcons"].GetIntArr(), reelConfig["scatterIcons"].GetIntArr()),
                    new WinLinesMapping(reelConfig["sequentialStartingIndex"].Int(), reelConfig["winLinesCount"].Int()));
            }
        }

        private class ReelConfigInfo
        {
            public readonly int GameFieldId;
            public readonly int TopRow;
            public readonly int LeftColumn;
            public readonly SlotParams SlotParams;
            public readonly WinLinesMapping WinLinesMapping;

            public ReelConfigInfo(int gameFieldId, int topRow, int leftColumn, SlotParams slotParams, WinLinesMapping winLinesMapping)
            {
                GameFieldId = gameFieldId;
                TopRow = topRow;
                LeftColumn = leftColumn;
                SlotParams = slotParams;
                WinLinesMapping = winLinesMapping;
            }
        }
    }
}
