/*
 * Builds a per-reel symbol replacement map for a fake-reel rule chain. The reels chosen by the
 * progress mapping get every listed icon swapped for the special icon, and all other reels get an
 * empty map. Build pulls the current response and slot params out of the rule data and returns
 * null only when no rule data is given.
 */
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.IconReplacer {
    public class SpecialIconReelIconsReplaceBuilder : AbstractRuleParamsBuilder {
        private readonly int _specialIconIndex;
        private readonly int[] _gameField;
        private readonly int _progressiveId;
        private readonly SpecialIconViewReelsReplacerByGameFieldDto[] _reelsMapping;
        /// <summary>
        /// Old icon ids that are mapped to the special icon on special reels.
        /// </summary>
        private readonly IReadOnlyList<int> _iconsReplacing;

        public SpecialIconReelIconsReplaceBuilder(int specialIconIndex, int[] gameField, int progressiveId, SpecialIconViewReelsReplacerByGameFieldDto[] reelsMapping, IReadOnlyList<int> iconsReplacing) {
            _specialIconIndex = specialIconIndex;
            _gameField = gameField;
            _progressiveId = progressiveId;
            _reelsMapping = reelsMapping;
            _iconsReplacing = iconsReplacing;
        }

        public override object Build(IRuleData source) {
            object result = null;
            if (source != null) {
                SpinResponseEx spinResponse = source.GetDataValue("CurrentResponse") as SpinResponseEx;
                SlotParams slotParams = source.GetDataValue("SlotParams") as SlotParams;
                result = CreateSymbolPerReelDto(spinResponse, slotParams);
            }
            return result;
        }

        private SymbolBySymbolPerReelDto CreateSymbolPerReelDto(SpinResponseEx spinResponse, SlotParams slotParams) {
            SymbolBySymbolPerReelDto symbolBySymbolPerReelDto = new SymbolBySymbolPerReelDto();
            int[] specialReels = SpecialIconViewReelsReplacerUtils.GetSpecialReels(spinResponse, _reelsMapping, _progressiveId);
            // Reel indexes span all game fields side by side, e.g. 5 columns and 2 fields give
            // indexes 0 to 9, so special reel numbers must use that combined numbering.
            for (int index = 0; index < slotParams.SlotColumns * _gameField.Length; index++) {
                symbolBySymbolPerReelDto.MappingPerReel.Add(index, specialReels.IndexOf(index) != -1 ? CreateCustomSymbolBySymbolDtos() : new SymbolBySymbolDto(null));
            }
            return symbolBySymbolPerReelDto;
        }

        /// <summary>
        /// Each special reel gets its own new map; a repeated entry in _iconsReplacing just writes
        /// the same pair again.
        /// </summary>
        private SymbolBySymbolDto CreateCustomSymbolBySymbolDtos() {
            SymbolBySymbolDto symbolBySymbolDto = new SymbolBySymbolDto(null);
            foreach (int index in _iconsReplacing) {
                symbolBySymbolDto.OldToNewIdsMap[index] = _specialIconIndex;
            }
            return symbolBySymbolDto;
        }
    }
}
