/*
 * Replaces symbol ids listed under ReplacingIconIndexes in the rule data with their mapped ids
 * across every reel. The mapping comes from the constructor when one is given, otherwise from
 * custom data under the configured key.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceRuleDataIconsRule : AbstractRulesChainHandler<IFakeReelSet>
    {
        private readonly Dictionary<int, int> _replacingMapping;
        private readonly string _paramBuilderKey;

        public ReplaceRuleDataIconsRule(Dictionary<int, int> replacingMapping = null, string paramBuilderKey = null)
        {
            _replacingMapping = replacingMapping;
            _paramBuilderKey = paramBuilderKey;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            Replace(model, data);
        }

        private void Replace(IFakeReelSet model, IRuleData data)
        {
            var replacingSource = data.GetCustomData<IReadOnlyList<int>>("ReplacingIconIndexes");
            var replacingMapping = _replacingMapping ?? data.GetCustomData<Dictionary<int, int>>(_paramBuilderKey);
            // Ids are processed in list order over the whole set, so mappings chain. With list [5,
            // 7] and mappings 5 to 7 and 7 to 9, a 5 ends up as 9.
            if (replacingSource != null && replacingSource.Count > 0)
            {
                for (var k = 0; k < replacingSource.Count; k++)
                {
                    var sourceReplacingIndex = replacingSource[k];
                    for (var i = 0; i < model.Count; i++)
                    {
                        var reel = model[i];
                        for (var j = 0; j < reel.Count; j++)
                        {
                            if (reel[j].Id == sourceReplacingIndex)
                            {
                                // Every listed id that occurs on the reels needs a mapping entry,
                                // because the Dictionary indexer throws on a missing key.
                                reel[j].Id = replacingMapping[sourceReplacingIndex];
                            }
                        }
                    }
                }
            }
        }
    }
}
