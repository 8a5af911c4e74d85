/*
 * Default rule set. Init rules put multi-cell symbols and extra wild, scatter and bonus symbols
 * onto the regular reels, and onto free-spin reels when that mode is available. If SetConfigInfo
 * ran before Initialize, Configure also registers response rules for both reels modes that replace
 * the scatter when the view already shows it. These rules are fed a spin response extracted under
 * the given key.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    public class DefaultRulesConfigProvider : AbstractRulesConfigProvider
    {
        private bool _isConfigInit;
        private string _currentResponseKey;
        private int _regularScatterIconIndex;
        private int[] _lowIconsList;
        private ReplaceSymbolOnReelIfViewReelsContainsSymbol _replaceScatterWhenExistInViewReels;
        private ReplaceSymbolOnReelIfViewReelsContainsSymbol _replaceScatterWhenExistInViewReelsForFreeSpins;
        /// <summary>
        /// Reads the reels provider, so that provider must already be initialized;
        /// GetReplacementSource called here triggers reel strip preparation.
        /// </summary>
        public override void Configure()
        {
            var putExtraSymbols = new PutExtraSymbols(_reelsConfigProvider.GetWildSource(), _reelsConfigProvider.GetScatterSource(), _reelsConfigProvider.GetBonusSource());

            AddInitMultiSymbolRule(ReelsModeType.Regular);
            AddRule(RulesModeType.Init, ReelsModeType.Regular, putExtraSymbols);

            // The free-spin response rules further down are added regardless of this flag.
            if (_configDataSource.AvailableReelsMode.HasFlag(ReelsModeType.FreeSpin))
            {
                AddInitMultiSymbolRule(ReelsModeType.FreeSpin);
                AddRule(RulesModeType.Init, ReelsModeType.FreeSpin, putExtraSymbols);
            }

            if (_isConfigInit)
            {
                // Built from a one-entry map of the scatter index to a list holding just that
                // index, plus the low icon list and the shared Random.
                _replaceScatterWhenExistInViewReels = new ReplaceSymbolOnReelIfViewReelsContainsSymbol(new Dictionary<int, IReadOnlyList<int>>
                {
                    {_regularScatterIconIndex, new[] { _regularScatterIconIndex }}
                }, _lowIconsList, _configDataSource.Random);
                
                _replaceScatterWhenExistInViewReelsForFreeSpins = new ReplaceSymbolOnReelIfViewReelsContainsSymbol(new Dictionary<int, IReadOnlyList<int>>
                {
                    {_regularScatterIconIndex, new[] { _regularScatterIconIndex }}
                }, _lowIconsList, _configDataSource.Random);
                
                AddRule(RulesModeType.Response, ReelsModeType.Regular, _replaceScatterWhenExistInViewReels, new [] { _currentResponseKey });
                AddRule(RulesModeType.Response, ReelsModeType.FreeSpin, _replaceScatterWhenExistInViewReelsForFreeSpins, new [] { _currentResponseKey });
                AddBuilder(_currentResponseKey, new SimpleParamExtractorBuilder<SpinResponseEx>(_currentResponseKey));
            }
        }

        private void AddInitMultiSymbolRule(ReelsModeType reelsMode)
        {
            AddRule(RulesModeType.Init, reelsMode, new PutMultiCellSymbols(_reelsConfigProvider.GetMultiCellsSymbolSource(), _reelsConfigProvider.GetReplacementSource(reelsMode), _configDataSource.Random));
        }

        /// <summary>
        /// Must be called before Initialize, because Configure checks _isConfigInit only once; a
        /// later call adds no rules.
        /// </summary>
        [PublicAPI]
        public void SetConfigInfo(string currentResponseKey, int regularScatterIconIndex, int[] lowIconsList)
        {
            _currentResponseKey = currentResponseKey;
            _regularScatterIconIndex = regularScatterIconIndex;
            _lowIconsList = lowIconsList;
            _isConfigInit = true;
        }
    }
}
