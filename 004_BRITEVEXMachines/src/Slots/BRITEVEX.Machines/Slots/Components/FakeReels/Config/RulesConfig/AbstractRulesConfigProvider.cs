/*
 * Registry of fake-reel rule chain handlers and their parameter builders. Rules are grouped by
 * rules mode, then by reels mode, and each handler maps to the builder keys it needs; builders are
 * stored by key. Initialize stores the reels provider and config data, then calls the subclass's
 * Configure, which registers rules through AddRule and AddBuilder. Readers query rules per mode
 * and resolve a handler's keys to builders with GetRuleParamsBuilders.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    public abstract class AbstractRulesConfigProvider : IRulesConfigProvider
    {
        /// <summary>
        /// Created lazily by AddRule. It stays null if no rule is ever added, and the getters then
        /// return null.
        /// </summary>
        protected Dictionary<RulesModeType, Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>>> _rules;
        protected Dictionary<string, IRuleParamsBuilder> _builders;
        protected IReelsConfigProvider _reelsConfigProvider;
        protected ConfigDataSource _configDataSource;

        public abstract void Configure();
        
        public ConfigDataSource ConfigData => _configDataSource;

        public virtual void Initialize(IReelsConfigProvider reelsConfigProvider, ConfigDataSource configDataSource)
        {
            _reelsConfigProvider = reelsConfigProvider;
            _configDataSource = configDataSource;
            // The fields are assigned first because Configure reads them.
            Configure();
        }
        
        /// <summary>
        /// Returns null when the rules mode has no entry or the reels mode is missing under it.
        /// </summary>
        public Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>> GetRulesByRulesModeTypeForReelsModeType(RulesModeType rulesType, ReelsModeType reelsType)
        {
            Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>> result = null;

            var rulesByModes = GetRulesByRulesModeType(rulesType);

            if (rulesByModes != null && rulesByModes.Count > 0)
            {
                rulesByModes.TryGetValue(reelsType, out result);
            }
        
            return result;
        }

        public Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>> GetRulesByRulesModeType(RulesModeType rulesType)
        {
            Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>> result = null;

            if (_rules != null && _rules.Count > 0)
            {
                _rules.TryGetValue(rulesType, out result);
            }

            return result;
        }

        /// <summary>
        /// Returns null when no builders exist or keys is null, and skips keys without a builder. A
        /// key listed twice that has a builder makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, IRuleParamsBuilder> GetRuleParamsBuilders(IReadOnlyCollection<string> keys)
        {
            Dictionary<string, IRuleParamsBuilder> result = null;
            
            if (_builders != null && keys != null)
            {
                result = new Dictionary<string, IRuleParamsBuilder>(keys.Count);

                foreach (var key in keys)
                {
                    var builder = GetParamBuilder(key);
                    
                    if (builder != null)
                    {
                        result.Add(key, builder);
                    }
                }
            }
            
            return result;
        }
        
        /// <summary>
        /// Assumes _builders is non-null, which GetRuleParamsBuilders checks before calling. Blank
        /// keys return null.
        /// </summary>
        protected IRuleParamsBuilder GetParamBuilder(string key)
        {
            IRuleParamsBuilder result = null;
            
            if (!string.IsNullOrWhiteSpace(key))
            {
                _builders.TryGetValue(key, out result);
            }

            return result;
        }

        /// <summary>
        /// Creates the nested dictionaries on demand. Adding the same handler twice for one rules
        /// and reels mode throws from Dictionary.Add. A null keys value means the handler needs no
        /// builders.
        /// </summary>
        public void AddRule([NotNull] RulesModeType rulesMode, [NotNull] ReelsModeType reelsMode, [NotNull] IRulesChainHandler<IFakeReelSet> rule, IReadOnlyCollection<string> keys = null)
        {
            if (_rules == null)
            {
                _rules = new Dictionary<RulesModeType, Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>>>();
            }

            var rulesByModes = GetRulesByRulesModeType(rulesMode);

            if (rulesByModes == null)
            {
                rulesByModes = new Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>>();
                _rules.Add(rulesMode, rulesByModes);
            }

            var rulesForConcreteReelsMode = GetRulesByRulesModeTypeForReelsModeType(rulesMode, reelsMode);
            
            if (rulesForConcreteReelsMode == null)
            {
                rulesForConcreteReelsMode = new Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>();
                rulesByModes.Add(reelsMode, rulesForConcreteReelsMode);
            }
            
            rulesForConcreteReelsMode.Add(rule, keys);
        }

        /// <summary>
        /// Blank keys and null builders are ignored silently; a repeated key replaces the earlier
        /// builder.
        /// </summary>
        public void AddBuilder([NotNull] string key, [NotNull] IRuleParamsBuilder builder)
        {
            if (!string.IsNullOrWhiteSpace(key) && builder != null)
            {
                if (_builders == null)
                {
                    _builders = new Dictionary<string, IRuleParamsBuilder>();
                }

                _builders[key] = builder;
            }
        }
    }
}
