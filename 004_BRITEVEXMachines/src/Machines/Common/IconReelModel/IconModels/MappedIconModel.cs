/*
 * Wraps another icon model and remaps icon indexes before forwarding icon and sound requests. A
 * requested index is first converted from a complex index to a simple symbol index through the
 * symbol list. It is then replaced by the mapped value when the icon or sound array has a pair
 * with that key. Finally it is converted back to a complex index before the inner model is asked.
 * Indexes with no matching symbol or pair pass through unchanged, a null array disables mapping,
 * and counts and mapping dictionaries come straight from the inner model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Linq.Extras;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public partial class MappedIconModel : IIconModel
    {
        private readonly IIconModel _iconModel;
        private readonly IReadOnlyList<Symbol> _symbols;
        private readonly KeyValuePair<int, int>[] _iconMapping;
        private readonly KeyValuePair<int, int>[] _soundMapping;

        public MappedIconModel(IIconModel iconModel, IReadOnlyList<Symbol> symbols, KeyValuePair<int, int>[] iconMapping = null, KeyValuePair<int, int>[] soundMapping = null)
        {
            _iconModel = iconModel;
            _symbols = symbols;
            _iconMapping = iconMapping;
            _soundMapping = soundMapping;
        }
        
        public int IconCount(int reelIndex)
        {
            return _iconModel.IconCount(reelIndex);
        }

        public AbstractNode Icon(int reelIndex, int iconIndex, bool animated)
        {
            // Example: with symbols {Index 3, ComplexIndex 13} and {Index 4, ComplexIndex 14} and
            // an icon mapping of 3→4, Icon(r, 13) becomes simple 3, is mapped to 4, and returns as
            // complex 14, so the inner model is asked for icon 14.
            var internalIndex = GetMappedIconIndex(_iconMapping, ToSimpleIconIndex(iconIndex));
            var globalIndex = ToComplexIconIndex(internalIndex);
            return SceneObjectNode.AsNode(_iconModel.Icon(reelIndex, globalIndex, animated));
        }

        public SoundPlayerNode GetIconSound(int iconIndex)
        {
            // Sounds follow the same round trip but use their own mapping array, so icon and sound
            // remapping can differ.
            var internalIndex = GetMappedIconIndex(_soundMapping, ToSimpleIconIndex(iconIndex));
            var globalIndex = ToComplexIconIndex(internalIndex);
            return _iconModel.GetIconSound(globalIndex);
        }

        public Dictionary<int, int> StaticIconsMapping => _iconModel.StaticIconsMapping;
        public Dictionary<int, int> AnimatedIconsMapping => _iconModel.AnimatedIconsMapping;
        public Dictionary<int, int> SoundsMapping => _iconModel.SoundsMapping;

        private int GetMappedIconIndex(KeyValuePair<int, int>[] mappingArray, int iconIndex)
        {
            int result;
            if (mappingArray == null)
            {
                return iconIndex;
            }

            int index;
            try
            {
                // FindIndex returns the first pair whose key matches, so any later pair with the
                // same key is never used.
                index = Array.FindIndex(mappingArray, pair => pair.Key == iconIndex);
            }
            catch (Exception exception)
            {
                var message = "Error Array.FindIndex\n";
                message = message + $"mappingArray.Length = {mappingArray.Length}\n";
                message = message + $"mappingArray: ";
                var builder = new StringBuilder();
                foreach (var pair in mappingArray)
                {
                    builder.Append($"{pair.Key} : {pair.Value}");
                }
                message = message + builder;
                throw new InvalidOperationException(message, exception);
            }

            // A result of -1 means no pair has this key, and the index is returned unchanged.
            if (index > -1)
            {
                try
                {
                    result = mappingArray[index].Value;
                }
                catch (Exception exception)
                {
                    var message = "Error read by index\n";
                    message = message + $"index = {index}\n";
                    message = message + $"mappingArray.Length = {mappingArray.Length}\n";
                    message = message + $"mappingArray: ";
                    var builder = new StringBuilder();
                    foreach (var pair in mappingArray)
                    {
                        builder.Append($"{pair.Key} : {pair.Value}");
                    }
                    message = message + builder;
                    throw new InvalidOperationException(message, exception);
                }
            }
            else
            {
                result = iconIndex;
            }
            return result;
        }

        private int ToSimpleIconIndex(int complexIndex)
        {
            // The first symbol with a matching ComplexIndex wins; when none matches, the index is
            // treated as already simple.
            var symbolIndex = _symbols.IndexOf(symbol => symbol.ComplexIndex == complexIndex);
            if (symbolIndex <= -1)
            {
                return complexIndex;
            }
            return _symbols[symbolIndex].Index;
        }

        /// <summary>
        /// Inverse lookup by Index. A mapped value with no matching symbol, for example 9, goes to
        /// the inner model as 9 unchanged.
        /// </summary>
        private int ToComplexIconIndex(int iconIndex)
        {
            var symbolIndex = _symbols.IndexOf(s => s.Index == iconIndex);
            if (symbolIndex <= -1)
            {
                return iconIndex;
            }
            return _symbols[symbolIndex].ComplexIndex;
        }
    }
}
