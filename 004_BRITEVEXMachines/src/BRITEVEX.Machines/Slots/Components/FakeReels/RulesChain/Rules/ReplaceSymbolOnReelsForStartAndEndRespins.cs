/*
 * Replaces symbols only around respin boundaries. When the current response says the next spin
 * starts respins, or that the last respin just ended, every symbol whose id is a key of the map
 * gets a random id from the replacement source, drawn separately for each symbol. On other spins
 * the set is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceSymbolOnReelsForStartAndEndRespins : AbstractRuleReplaceUseRandom
    {
        private readonly IReadOnlyDictionary<int, IReadOnlyList<int>> _replaceSymbolMap;
        private readonly IReadOnlyList<int> _replacementSource;

        public ReplaceSymbolOnReelsForStartAndEndRespins(
            IReadOnlyDictionary<int, IReadOnlyList<int>> replaceSymbolMap,
            IReadOnlyList<int> replacementSource,
            Random random) : base(random)
        {
            _replaceSymbolMap = replaceSymbolMap;
            _replacementSource = replacementSource;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            Replace(model, data);
        }

        private void Replace(IFakeReelSet model, IRuleData data)
        {
            // Expects a SpinResponseEx with Respin data under CurrentResponse; neither the cast
            // nor the member access handles null.
            var response = (SpinResponseEx)data.GetDataValue("CurrentResponse");
            if (response.Respin.NextSpinWillBeFirstRespin || response.Respin.WasLastRespin)
            {
                foreach (var reel in model)
                {
                    foreach (var item in _replaceSymbolMap)
                    {
                        // A symbol given a new id can still match a later key in this loop and be
                        // drawn again.
                        var targetIconsInfo = reel.Where(symbol => symbol.Id == item.Key);
                        foreach (var sym in targetIconsInfo)
                        {
                            sym.Id = GetIconId(_replacementSource);
                        }
                    }
                }
            }
        }

        private int GetIconId(IReadOnlyList<int> source)
        {
            return GetRandomIdFromSource(source);
        }
    }
}
