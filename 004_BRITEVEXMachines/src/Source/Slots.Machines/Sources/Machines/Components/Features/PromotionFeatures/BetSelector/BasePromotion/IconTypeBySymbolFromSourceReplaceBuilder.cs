/*
 * Builds a rule parameter that maps one symbol type to a replacement icon id for the fake-reel
 * rules chain. The id is taken from a source array, using an index stored in the rule data under a
 * key. The last id picked is remembered and reused by later builds whose data lacks that key.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    public class IconTypeBySymbolFromSourceReplaceBuilder : AbstractRuleParamsBuilder
    {
        private readonly SymbolTypes _symbolType;
        private readonly string _key;
        private readonly int[] _replacingIconsSource;

        /// <summary>
        /// Starts as the default id and is overwritten each time the data carries an index, so this
        /// value is state shared across Build calls on the same instance.
        /// </summary>
        private int _replacementSymbolId;

        public IconTypeBySymbolFromSourceReplaceBuilder(SymbolTypes symbolType, string key, int[] replacingIconsSource, int defaultReplacingId)
        {
            _symbolType = symbolType;
            _key = key;
            _replacingIconsSource = replacingIconsSource;
            _replacementSymbolId = defaultReplacingId;
        }

        public override object Build(IRuleData source)
        {
            object result = null;

            if (source != null)
            {
                TypeBySymbolDto typeBySymbolDto = new TypeBySymbolDto();
                var promoIconIndex = source.GetDataValue(_key);
                if (promoIconIndex != null)
                {
                    var index = (int)promoIconIndex;
                    // The stored value is unboxed as int and used directly as a position in the
                    // source array. For example, 1 picks the second entry.
                    typeBySymbolDto.OldToNewIdsMap[_symbolType] = _replacingIconsSource[index];
                    _replacementSymbolId = _replacingIconsSource[index];
                }
                else
                {
                    typeBySymbolDto.OldToNewIdsMap[_symbolType] = _replacementSymbolId;
                }

                result = typeBySymbolDto;
            }

            // A null source yields null rather than a DTO.
            return result;
        }
    }
}
