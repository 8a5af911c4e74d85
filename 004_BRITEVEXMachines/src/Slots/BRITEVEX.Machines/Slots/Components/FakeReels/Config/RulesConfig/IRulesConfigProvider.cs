/*
 * Looks up fake reel rule handlers and their parameter builders per rules mode.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig
{
    public interface IRulesConfigProvider
    {
        /// <summary>
        /// The result is keyed by reels mode, then maps each handler to a collection of string
        /// keys, the same key collection type that GetRuleParamsBuilders accepts.
        /// </summary>
        Dictionary<ReelsModeType, Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>>> GetRulesByRulesModeType(RulesModeType rulesType);

        Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>> GetRulesByRulesModeTypeForReelsModeType(RulesModeType rulesType, ReelsModeType reelsType);

        Dictionary<string, RulesChain.Builders.IRuleParamsBuilder> GetRuleParamsBuilders(IReadOnlyCollection<string> keys);
    }
}
