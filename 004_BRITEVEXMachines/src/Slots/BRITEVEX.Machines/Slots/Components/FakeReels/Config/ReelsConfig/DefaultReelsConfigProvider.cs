/*
 * Default reel configuration. Reel strips come from the game config's spin sections, prepared
 * through ReelsProbe, and fall back to the start-game response reels reordered by an
 * IReelsOrderRule. Strips are built lazily and cached: default sets per reels mode in
 * _reelsSource, and sets for explicit spin modes in _multiReelSetReelsSource. Symbol lists come
 * from SlotParams. The replacement pool is every symbol on the default strips minus wild, scatter,
 * bonus and multi-cell ids. Base Initialize must run first, because every method reads
 * ConfigDataSource.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public class DefaultReelsConfigProvider : AbstractReelsConfigProvider
    {
        protected readonly IReelsOrderRule OrderReelsRule;
        /// <summary>
        /// Default strips per mode; null until first requested, then cached.
        /// </summary>
        private readonly Dictionary<ReelsModeType, IReadOnlyList<IReadOnlyList<int>>> _reelsSource;
        /// <summary>
        /// Strips for explicit spin mode ids, filled only for modes found as keys in the config's
        /// ReelsByFreeSpinModeId.
        /// </summary>
        private readonly Dictionary<ReelsAndSpinModeType, IReadOnlyList<IReadOnlyList<int>>> _multiReelSetReelsSource;
        /// <summary>
        /// Records that the multi-cell lookup has run, so a null result is not recomputed on every
        /// call.
        /// </summary>
        private bool _multiCellCheckComplete;

        public DefaultReelsConfigProvider([CanBeNull] IReelsOrderRule orderReelsRule = null)
        {
            OrderReelsRule = orderReelsRule ?? new  DefaultReelsOrderRule();
            _reelsSource = new Dictionary<ReelsModeType, IReadOnlyList<IReadOnlyList<int>>>(2)
            {
                {ReelsModeType.Regular, null},
                {ReelsModeType.FreeSpin, null}
            };
            
            _multiReelSetReelsSource = new Dictionary<ReelsAndSpinModeType, IReadOnlyList<IReadOnlyList<int>>>();
        }

        /// <summary>
        /// Returns the keys of the mode's ReelsByFreeSpinModeId, or {-1} when that map is null or
        /// empty. Any mode other than FreeSpin reads the regular config.
        /// </summary>
        public override int[] GetSpinModesFromConfig(ReelsModeType reelsModeType)
        {
            return reelsModeType == ReelsModeType.FreeSpin ? GetFreeSpinSpinModesFromConfig() : GetRegularSpinSpinModesFromConfig();
        }

        public override int GetReelSetCount()
        {
            return 1;
        }

        public override ViewReelsSize GetReelSetSize()
        {
            return new ViewReelsSize
            {
                Height = ConfigDataSource.SlotParams.SlotRows,
                Width = ConfigDataSource.SlotParams.SlotColumns
            };
        }

        /// <summary>
        /// Prefers the static config strips prepared by ReelsProbe. If that returns null, it uses
        /// the start response's SpinedReels passed through the order rule.
        /// </summary>
        protected virtual IReadOnlyList<IReadOnlyList<int>> PrepareDefaultReelSetSource()
        {
            return ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams, GetGameConfig().StaticConfig.SpinedReels, ConfigDataSource.Random, true) 
                   ?? OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.SpinedReels);
        }
        
        protected virtual IReadOnlyList<IReadOnlyList<int>> PrepareFreeReelSetSource()
        {
            return ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams, GetGameConfig().FreeSpinConfig.SpinedReels, ConfigDataSource.Random, true) 
                   ?? OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.FreeSpinsReels);
        }
        
        /// <summary>
        /// Gift spins have no response fallback; a null probe result reuses the cached regular
        /// default set.
        /// </summary>
        protected virtual IReadOnlyList<IReadOnlyList<int>> PrepareGiftReelSetSource()
        {
            var spinedReels = ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams, GetGameConfig().GiftSpinConfig.SpinedReels, ConfigDataSource.Random, true);
            return spinedReels ?? GetDefaultRegularSpinReelSetSource();
        }
        
        /// <summary>
        /// Checks the cache first. Next it builds and caches strips for a spin mode present in
        /// config. Otherwise it falls back to the mode's cached default set. For example,
        /// (FreeSpin, -1) with no -1 key in the free-spin config returns
        /// GetDefaultFreeSpinReelSetSource, and that fallback is not added to
        /// _multiReelSetReelsSource.
        /// </summary>
        protected override IReadOnlyList<IReadOnlyList<int>> GetSpinReelSetSource(ReelsModeType modeType, int spinMode)
        {
            IReadOnlyList<IReadOnlyList<int>> reelStrips;
            var currentType = new ReelsAndSpinModeType(modeType, spinMode);
            // The lookup relies on ReelsAndSpinModeType value equality, because a new instance is
            // created on every call.
            if (_multiReelSetReelsSource.ContainsKey(currentType))
            {
                reelStrips = _multiReelSetReelsSource[currentType];
            }
            else if (TrySetSpinReelsSource(modeType, spinMode, out reelStrips))
            {
                _multiReelSetReelsSource.Add(currentType, reelStrips);
            }
            else
            {
                // Any mode other than Regular falls back to the free-spin default set.
                reelStrips = modeType == ReelsModeType.Regular ? GetDefaultRegularSpinReelSetSource() : GetDefaultFreeSpinReelSetSource();
            }
            
            return reelStrips;
        }

        public override List<List<int>> GetStartViewReelsSource()
        {
            // No caching here: the order rule is applied to InitialReels on every call.
            return OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.InitialReels);
        }

        public override IReadOnlyList<int> GetWildSource()
        {
            return ConfigDataSource.SlotParams.WildIcons;
        }

        public override IReadOnlyList<int> GetScatterSource()
        {
            return ConfigDataSource.SlotParams.ScatterIcons;
        }

        public override IReadOnlyList<int> GetBonusSource()
        {
            return ConfigDataSource.SlotParams.BonusIcons;
        }

        /// <summary>
        /// Sources are tried in order: Symbols, then LongIcons, then WildIcons sized by WildSize.
        /// The first present one wins. The result stays null when none apply or the chosen list is
        /// empty.
        /// </summary>
        public override IReadOnlyList<MultiCellsSymbol> GetMultiCellsSymbolSource()
        {
            var slotParams = ConfigDataSource.SlotParams;

            if (MultiCellsSymbols == null && !_multiCellCheckComplete)
            {
                if (slotParams.Symbols != null)
                {
                    MultiCellsSymbols = ToMultiCell(slotParams.Symbols, SymbolToMultiCellSymbol);
                }
                else if (slotParams.LongIcons != null)
                {
                    MultiCellsSymbols = ToMultiCell(slotParams.LongIcons, LongIconToMultiCellSymbol);
                }
                else if (slotParams.WildSize > 0 && slotParams.WildIcons != null)
                {
                    MultiCellsSymbols = new List<MultiCellsSymbol>(slotParams.WildIcons.Count);
                    
                    foreach (var wildIcon in slotParams.WildIcons)
                    {
                        MultiCellsSymbols.Add(OldWildToMultiCellSymbol(wildIcon, slotParams.WildSize));
                    }
                }

                // Set even when nothing was found, so a null MultiCellsSymbols is final after the
                // first call.
                _multiCellCheckComplete = true;
            }

            return MultiCellsSymbols;
        }
        /// <summary>
        /// Computed once per mode and stored in ReplacementSource. It collects the distinct symbols
        /// from the mode's default reel set (spin mode -1), then removes wilds, scatters, bonuses
        /// and multi-cell ids. Example: strips [[1,2,3],[2,4]] give 1,2,3,4; with wild 4 and
        /// scatter 3 the result is [1,2].
        /// </summary>
        public override IReadOnlyList<int> GetReplacementSource(ReelsModeType reelsType)
        {
            var source = ReplacementSource[reelsType];
            
            if (source == null)
            {
                // Distinct and Except are deferred, so nothing runs until ToList materializes the
                // chain.
                IEnumerable<int> values = GetReelSetSource(ReelsAndSpinModeType.DefaultType(reelsType))
                    .SelectMany(x => x)
                    .Distinct();

                // Null symbol lists are skipped rather than excluded.
                ExcludeCollection(ref values, GetWildSource());
                ExcludeCollection(ref values, GetScatterSource());
                ExcludeCollection(ref values, GetBonusSource());
                ExcludeCollection(ref values, GetMultiCellsSymbolSource()?.Select(x => x.Id));

                source = values.ToList();
                ReplacementSource[reelsType] = source;
            }
            
            return source;
        }

        protected int[] GetDefaultSpinModes()
        {
            return new[] {-1};
        }

        protected IReadOnlyList<IReadOnlyList<int>> GetDefaultFreeSpinReelSetSource()
        {
            // Builds and stores the free-spin default on first use; later calls return the stored
            // value.
            return _reelsSource[ReelsModeType.FreeSpin] ?? (_reelsSource[ReelsModeType.FreeSpin] = PrepareFreeReelSetSource());
        }
        
        protected IReadOnlyList<IReadOnlyList<int>> GetDefaultRegularSpinReelSetSource()
        {
            return _reelsSource[ReelsModeType.Regular] ?? (_reelsSource[ReelsModeType.Regular] = PrepareDefaultReelSetSource());
        }

        /// <summary>
        /// Wraps target in Except only for a non-null source; Except also drops duplicates.
        /// </summary>
        private static void ExcludeCollection(ref IEnumerable<int> target, IEnumerable<int> source)
        {
            if (source != null)
            {
                target = target.Except(source);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for a null or empty source, and
        /// GetMultiCellsSymbolSource treats that as having no multi-cell symbols.
        /// </summary>
        private static List<MultiCellsSymbol> ToMultiCell<T>(List<T> source, System.Func<T, MultiCellsSymbol> convertFunc)
        {
            List<MultiCellsSymbol> multiCellsSymbols = null;
            
            if (source != null && source.Count > 0)
            {
                multiCellsSymbols = new List<MultiCellsSymbol>(source.Count);
                
                foreach (var symbol in source)
                {
                    multiCellsSymbols.Add(convertFunc.Invoke(symbol));
                }
            }

            return multiCellsSymbols;
        }
        
        private int[] GetFreeSpinSpinModesFromConfig()
        {
            if (!GetGameConfig().FreeSpinConfig.ReelsByFreeSpinModeId.IsNullOrEmpty())
            {
                return GetGameConfig().FreeSpinConfig.ReelsByFreeSpinModeId.Keys.ToArrayOrSelf();
            }

            return GetDefaultSpinModes();
        }

        private int[] GetRegularSpinSpinModesFromConfig()
        {
            if (!GetGameConfig().RegularSpinConfig.ReelsByFreeSpinModeId.IsNullOrEmpty())
            {
                return GetGameConfig().RegularSpinConfig.ReelsByFreeSpinModeId.Keys.ToArrayOrSelf();
            }

            return GetDefaultSpinModes();
        }
        
        /// <summary>
        /// Succeeds only when the mode's ReelsByFreeSpinModeId map exists and has spinMode as a
        /// key; reelStrips is null when it returns false.
        /// </summary>
        private bool TrySetSpinReelsSource(ReelsModeType modeType, int spinMode, out IReadOnlyList<IReadOnlyList<int>> reelStrips)
        {
            reelStrips = null;
            var spinConfig = GetSpinConfigByType(modeType);
            if (spinConfig.ReelsByFreeSpinModeId != null && spinConfig.ReelsByFreeSpinModeId.ContainsKey(spinMode))
            {
                reelStrips = PrepareReelSetBySpinModeSource(modeType, spinMode);
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// For both modes, the null fallback is the start response's FreeSpinsReels passed through
        /// the order rule.
        /// </summary>
        private IReadOnlyList<IReadOnlyList<int>> PrepareReelSetBySpinModeSource(ReelsModeType modeType, int spinMode)
        {
            var spinedReels = GetSpinConfigByType(modeType).ReelsByFreeSpinModeId[spinMode];

            return ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams, spinedReels, ConfigDataSource.Random, true) 
                                   ?? OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.FreeSpinsReels);
        }

        /// <summary>
        /// Any mode other than Regular maps to FreeSpinConfig.
        /// </summary>
        private global::ReelsEngine.BaseGame.Config.ISpinConfig GetSpinConfigByType(ReelsModeType modeType)
        {
            return modeType == ReelsModeType.Regular ? GetGameConfig().RegularSpinConfig : GetGameConfig().FreeSpinConfig;
        }
    }
}
