/*
 * Overwrites each reel's symbols with a reel list stored in the rule data under the configured
 * key, fitted to the reel's current length. When the key does not hold a List of SymbolInfo
 * arrays, the model is left untouched.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class PutReelsRule : AbstractRulesChainHandler<IFakeReelSet>
    {
        private readonly string _id;

        public PutReelsRule(string id)
        {
            _id = id;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            Replace(model, data);
        }

        private void Replace(IFakeReelSet model, IRuleData data)
        {
            var newReels = data.GetDataValue(_id) as List<SymbolInfo[]>;
            if (newReels != null)
            {
                for (var i = 0; i < model.Count; i++)
                {
                    var reel = model[i];
                    // Expects one new reel per model reel, matched by index.
                    var newReel = newReels[i];
                    reel.SetRange(CorrectLength(newReel, reel.Count));
                }
            }
        }

        /// <summary>
        /// Shorter input is doubled until it is long enough, then trimmed: 3 symbols for a length
        /// of 7 become 6, then 12, then the first 7.
        /// </summary>
        private static IEnumerable<SymbolInfo> CorrectLength(IEnumerable<SymbolInfo> reel, int targetLength)
        {
            var list = reel.ToList();
            var diff = list.Count - targetLength;
            if (diff == 0)
            {
                return list;
            }

            if (diff > 0)
            {
                return list.Take(list.Count - diff).ToArray();
            }

            list.AddRange(list);
            return CorrectLength(list, targetLength);
        }
    }
}
