/*
 * Builds a per-reel symbol replacement map for the current spin. Reels reported by the wild reel
 * detector map each configured icon to id 2, and all other reels get an empty mapping. It reads
 * CurrentResponse and SlotParams from the rule data and returns null only when there is no rule
 * data.
 */
using System;
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class WildReelIconsReplaceBuilder : AbstractRuleParamsBuilder
    {
        #region Fields
        private readonly IReadOnlyList<int> _sourceIconsReplacing;
        private readonly Func<SpinResponseEx, IReadOnlyList<int>> _wildReelDetector;

        #endregion
        #region Constructors
        public WildReelIconsReplaceBuilder(IReadOnlyList<int> sourceIconsReplacing,
            Func<SpinResponseEx, IReadOnlyList<int>> wildReelDetector)
        {
            _sourceIconsReplacing = sourceIconsReplacing;
            _wildReelDetector = wildReelDetector;
        }
        #endregion
        public override object Build(IRuleData source)
        {
            object result = null;
            if (source != null)
            {
                // Both reads use as, so a value of the wrong type arrives as null rather than
                // throwing here.
                var response = source.GetDataValue("CurrentResponse") as SpinResponseEx;
                var slotParams = source.GetDataValue("SlotParams") as SlotParams;
                result = CreateSymbolPerReelDto(response, slotParams);
            }
            return result;
        }
        private SymbolBySymbolPerReelDto CreateSymbolPerReelDto(SpinResponseEx spinResponse, SlotParams slotParams)
        {
            var result = new SymbolBySymbolPerReelDto();
            var wildReels = _wildReelDetector(spinResponse);
            // Adds one entry per column from 0 to SlotColumns - 1. For example, with 5 columns and
            // wild reels [1, 3], columns 1 and 3 get the replacement map and columns 0, 2 and 4
            // get an empty one.
            for (var i = 0; i < slotParams.SlotColumns; i++)
            {
                if (wildReels.IndexOf(i) != -1)
                {
                    result.MappingPerReel.Add(i, CreateSymbolBySymbolDtos());
                }
                else
                {
                    result.MappingPerReel.Add(i, new SymbolBySymbolDto(null));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh map on each call, so wild reels do not share one instance; a repeated
        /// source icon simply overwrites its own entry.
        /// </summary>
        private SymbolBySymbolDto CreateSymbolBySymbolDtos()
        {
            var result = new SymbolBySymbolDto(null);
            foreach (var symbolId in _sourceIconsReplacing)
            {
                result.OldToNewIdsMap[symbolId] = 2;
            }
            return result;
        }
    }
}
