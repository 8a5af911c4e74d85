/*
 * Clears symbols from fake reels when the matching real view reel shows a trigger id. The map
 * links a symbol id to its trigger ids. For reel i, each distinct id on view reel i is checked
 * against every map entry. On a hit, all symbols on fake reel i with that entry's key id get
 * random ids from the replacement source. View reels come from the spin response stored under the
 * given key, or under CurrentResponse by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceSymbolOnReelIfViewReelsContainsSymbol : AbstractRuleReplaceUseRandom
    {
        private readonly string _id;
        private readonly IReadOnlyDictionary<int, IReadOnlyList<int>> _replaceSymbolMap;
        private readonly IReadOnlyList<int> _replacementSource;

        public ReplaceSymbolOnReelIfViewReelsContainsSymbol(
            IReadOnlyDictionary<int, IReadOnlyList<int>> replaceSymbolMap,
            IReadOnlyList<int> replacementSource,
            Random random) : base(random)
        {
            _replaceSymbolMap = replaceSymbolMap;
            _replacementSource = replacementSource;
        }

        public ReplaceSymbolOnReelIfViewReelsContainsSymbol(
            string id,
            IReadOnlyDictionary<int, IReadOnlyList<int>> replaceSymbolMap,
            IReadOnlyList<int> replacementSource,
            Random random) : this(replaceSymbolMap, replacementSource, random)
        {
            _id = id;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            PatchReels(model, data);
        }

        protected virtual void PatchReels(IFakeReelSet model, IRuleData data)
        {
            var viewReels = ParseViewReels(data);
            if (viewReels != null)
            {
                for (var i = 0; i < model.Count; i++)
                {
                    // Fake reels and view reels are paired by index, so the response needs at
                    // least as many view reels as the model has reels.
                    PatchReel(model[i], viewReels[i]);
                }
            }
        }

        protected void PatchReel(IFakeReel reel, IReadOnlyList<int> viewReel)
        {
            for (var j = 0; j < viewReel.Count; j++)
            {
                // A repeated id on a view reel is handled only at its first position, so the same
                // replacement pass is not run twice.
                if (!IdAlreadyPatched(viewReel, j, viewReel[j]))
                {
                    foreach (var item in _replaceSymbolMap)
                    {
                        if (item.Value.Contains(viewReel[j]))
                        {
                            Replace(reel, item.Key);
                        }
                    }
                }
            }
        }

        private static bool IdAlreadyPatched(IReadOnlyList<int> reel, int index, int id)
        {
            var alreadyPatched = false;
            for (var k = 0; k < index; k++)
            {
                if (reel[k] == id)
                {
                    alreadyPatched = true;
                    break;
                }
            }

            return alreadyPatched;
        }

        private void Replace(IFakeReel reel, int symbolId)
        {
            foreach (var symbol in reel.Where(symbol => symbol.Id == symbolId))
            {
                // Each symbol draws its own random id, so replaced cells can differ from one
                // another.
                symbol.Id = GetRandomIdFromSource(_replacementSource);
            }
        }

        protected IReadOnlyList<IReadOnlyList<int>> ParseViewReels(IRuleData data)
        {
            // A missing response yields null, and PatchReels then leaves the set unchanged.
            return ((SpinResponseEx)data.GetDataValue(_id ?? "CurrentResponse"))?.ViewReels;
        }
    }
}
