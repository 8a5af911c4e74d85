/*
 * Base class for reel configuration providers. Subclasses supply reel strips, symbol lists and
 * grid size. This class holds the ConfigDataSource set by Initialize, a per-mode replacement
 * cache, and converters that turn engine symbol types into MultiCellsSymbol. GetReelSetSource
 * splits a ReelsAndSpinModeType into its two parts for the subclass's GetSpinReelSetSource.
 * Initialize must run before any method that reads config data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public abstract class AbstractReelsConfigProvider : IReelsConfigProvider
    {
        /// <summary>
        /// Pre-seeded with a null entry for Regular and FreeSpin so subclasses can index these two
        /// modes directly; null means the pool has not been computed yet.
        /// </summary>
        protected readonly Dictionary<ReelsModeType, List<int>> ReplacementSource;
        protected ConfigDataSource ConfigDataSource;
        protected List<MultiCellsSymbol> MultiCellsSymbols;

        protected AbstractReelsConfigProvider()
        {
            ReplacementSource = new Dictionary<ReelsModeType, List<int>>(2)
            {
                {ReelsModeType.Regular, null},
                {ReelsModeType.FreeSpin, null}
            };
        }

        public abstract int[] GetSpinModesFromConfig(ReelsModeType reelsModeType);
        public abstract int GetReelSetCount();
        public abstract ViewReelsSize GetReelSetSize();
        public abstract List<List<int>> GetStartViewReelsSource();
        public abstract IReadOnlyList<int> GetWildSource();
        public abstract IReadOnlyList<int> GetScatterSource();
        public abstract IReadOnlyList<int> GetBonusSource();
        public abstract IReadOnlyList<MultiCellsSymbol> GetMultiCellsSymbolSource();
        public abstract IReadOnlyList<int> GetReplacementSource(ReelsModeType reelsType);
        protected abstract IReadOnlyList<IReadOnlyList<int>> GetSpinReelSetSource(ReelsModeType modeType, int spinMode);
        
        protected global::ReelsEngine.BaseGame.Config.IGameConfig GetGameConfig()
        {
            return ConfigDataSource.GameConfig;
        }

        public virtual IReadOnlyList<IReadOnlyList<int>> GetReelSetSource(ReelsAndSpinModeType reelsType)
        {
            return GetSpinReelSetSource(reelsType.ReelsModeType, reelsType.SpinMode);
        }

        /// <summary>
        /// Only stores the reference and reads no config, so all values are computed later on
        /// demand.
        /// </summary>
        public virtual void Initialize(ConfigDataSource configDataSource)
        {
            ConfigDataSource = configDataSource;
        }

        protected static MultiCellsSymbol SymbolToMultiCellSymbol(global::ReelsEngine.Symbol source)
        {
            return new MultiCellsSymbol
            {
                Id = source.Index,
                Height = source.Height,
                Width = source.Width
            };
        }

        /// <summary>
        /// Long icons only stretch vertically, so width is fixed at one and Length becomes Height.
        /// </summary>
        protected static MultiCellsSymbol LongIconToMultiCellSymbol(global::ReelsEngine.LongIcon source)
        {
            return new MultiCellsSymbol
            {
                Id = source.Icon,
                Height = source.Length,
                Width = 1
            };
        }

        /// <summary>
        /// Builds a one-column tall wild from an icon index and the shared wild height.
        /// </summary>
        protected static MultiCellsSymbol OldWildToMultiCellSymbol(int index, int height)
        {
            return new MultiCellsSymbol
            {
                Id = index,
                Height = height,
                Width = 1
            };
        }
    }
}
