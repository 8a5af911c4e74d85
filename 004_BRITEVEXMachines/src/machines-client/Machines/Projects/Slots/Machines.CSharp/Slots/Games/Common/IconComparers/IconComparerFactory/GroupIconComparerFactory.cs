/*
 * Builds a group-based icon comparer from at least one group. Create first rewrites each group's
 * icon ids in place, replacing each with the ComplexIndex of the slot symbol whose Index matches
 * it. It then wraps the groups in GroupsIconComparer, with SimpleIconComparer.CompareIconsYandX as
 * the default for ungrouped icons.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Contracts;
using BRITEVEX.Machines.Slots.Info;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers.IconComparerFactory.Implementations
{
    public class GroupIconComparerFactory : IIconComparerFactory
    {
        private readonly GroupsIconComparerInfo[] _comparerInfos;

        public GroupIconComparerFactory(params GroupsIconComparerInfo[] comparerInfos)
        {
            if (comparerInfos == null || comparerInfos.Length == 0)
            {
                // Null or empty input throws InvalidOperationException, so Create never sees an
                // empty group list.
                throw new InvalidOperationException($"Parameter '{nameof(comparerInfos)}' can't be null or empty.");
            }

            _comparerInfos = comparerInfos;   
        }

        public IComparer<ReelsEngine.IconsInfo> Create(SlotParams slotParams)
        {
            // The rewrite changes the shared group arrays and runs on every Create call. A later
            // call starts from ids that were already rewritten, and it rewrites any of them that
            // equal another symbol's Index.
            SetComplexIdsForTallIcons(slotParams.Symbols);
            return new GroupsIconComparer(_comparerInfos, SimpleIconComparer.CompareIconsYandX);
        }

        private void SetComplexIdsForTallIcons(List<Symbol> slotParamsSymbols)
        {
            foreach (var infos in _comparerInfos)
            {
                for (var index = 0; index < infos.IconIds.Length; index++)
                {
                    foreach (var symbol in slotParamsSymbols)
                    {
                        // The symbol loop goes on after a match, so a rewritten id is rewritten
                        // again if a later symbol's Index equals it. Example: with id 5 and symbol
                        // Index 5 with ComplexIndex 105, the id becomes 105.
                        if (infos.IconIds[index] == symbol.Index)
                        {
                            infos.IconIds[index] = symbol.ComplexIndex;
                        }
                    }
                }             
            }
        }
    }
}
