/*
 * Turns the selected bet range index into a per-reel map that swaps one fake symbol id for
 * another. Index 0 maps the "from" id to the "to" id, and any other index maps them the other way
 * round.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.TallyBoxBonus
{
  class TallyBoxBonusIconsReplaceBuilder : AbstractRuleParamsBuilder
  {
    private readonly string _key;
    private readonly int _replaceBonusFakeIconFromIndex;
    private readonly int _replaceBonusFakeIconToIndex;

    public TallyBoxBonusIconsReplaceBuilder(string key, int replaceBonusFakeIconFromIndex,
      int replaceBonusFakeIconToIndex)
    {
      _key = key;
      _replaceBonusFakeIconFromIndex = replaceBonusFakeIconFromIndex;
      _replaceBonusFakeIconToIndex = replaceBonusFakeIconToIndex;
    }

    /// <summary>
    /// Returns null when the source is missing or lacks the key. Otherwise it also reads
    /// "SlotParams" to learn the column count.
    /// </summary>
    public override object Build(IRuleData source)
    {
      object result = null;

      if (source != null && source.Contains(_key))
      {
        // Unboxing cast: the stored value must be a boxed int, or this throws.
        var selectedBetRangeIndex = (int)source.GetDataValue(_key);
        var slotParams = source.GetDataValue("SlotParams") as SlotParams;
        result = CreateSymbolPerReelDto(selectedBetRangeIndex != 0, slotParams);
      }

      return result;
    }

    private SymbolBySymbolPerReelDto CreateSymbolPerReelDto(bool replaceIcon, SlotParams slotParams)
    {
      var dto = new SymbolBySymbolPerReelDto();

      // Adds one map per column, keyed 0 to SlotColumns - 1, and each column gets its own map.
      for (var i = 0; i < slotParams.SlotColumns; i++)
      {
        dto.MappingPerReel.Add(i, CreateSymbolBySymbolDtos(replaceIcon));
      }

      return dto;
    }

    private SymbolBySymbolDto CreateSymbolBySymbolDtos(bool replaceBonusIcon)
    {
      SymbolBySymbolDto symbolBySymbol = new SymbolBySymbolDto();

      if (replaceBonusIcon)
      {
        // With from 3 and to 5, a nonzero index maps id 5 to 3, while index 0 (the else branch)
        // maps 3 to 5.
        symbolBySymbol.OldToNewIdsMap[_replaceBonusFakeIconToIndex] = _replaceBonusFakeIconFromIndex;
      }
      else
      {
        symbolBySymbol.OldToNewIdsMap[_replaceBonusFakeIconFromIndex] = _replaceBonusFakeIconToIndex;
      }

      return symbolBySymbol;
    }
  }
}
