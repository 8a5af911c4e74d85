/*
 * Tags reel symbols with extra types by id. Every symbol in the set whose id is in the wild,
 * scatter or bonus list gets that type added, with the lists applied in that order. The id lists
 * are fixed at construction, and the rule data passed to Process is not used.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.FakeReels.UnifiedModels;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class PutExtraSymbols : AbstractRulesChainHandler<IFakeReelSet>
    {
        private readonly IReadOnlyList<int> _wild;
        private readonly IReadOnlyList<int> _scatter;
        private readonly IReadOnlyList<int> _bonus;

        public PutExtraSymbols(IReadOnlyList<int> wild, IReadOnlyList<int> scatter, IReadOnlyList<int> bonus)
        {
            _wild = wild;
            _scatter = scatter;
            _bonus = bonus;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            PatchExtraSymbols(model);
        }

        private void PatchExtraSymbols(IFakeReelSet model)
        {
            ApplyExtraSymbolsToModel(model, _wild, SymbolTypes.Wild);
            ApplyExtraSymbolsToModel(model, _scatter, SymbolTypes.Scatter);
            ApplyExtraSymbolsToModel(model, _bonus, SymbolTypes.Bonus);
        }

        private static void ApplyExtraSymbolsToModel(IFakeReelSet model, IReadOnlyList<int> source, SymbolTypes type)
        {
            // A null list skips that type. An id present in more than one list gives the symbol
            // each matching type, because AddType is called once per list.
            if (source != null)
            {
                foreach (var symbol in model.SelectMany(reel => reel.Where(symbol => source.Any(id => id == symbol.Id))))
                {
                    symbol.AddType(type);
                }
            }
        }
    }
}
