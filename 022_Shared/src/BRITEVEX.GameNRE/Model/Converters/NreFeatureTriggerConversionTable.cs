/*
 * Lookup from a feature type to the item type of its values and a function applied to the value
 * array. Every entry built here uses the same identity function, so values pass through unchanged
 * and only the item types differ.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.GameNRE.Model.Converters
{
    public static class NreFeatureTriggerConversionTable
    {
        /// <summary>
        /// Returns the very array it receives, without copying it.
        /// </summary>
        private static readonly Func<object[], object[]> AsRead = values => values;

        public static readonly Dictionary<FeaturesType, KeyValuePair<Type, Func<object[], object[]>>> ValuesItemTypes =
            new Dictionary<FeaturesType, KeyValuePair<Type, Func<object[], object[]>>>
            {
                { FeaturesType.Multiplier, Item(typeof(double)) },
                { FeaturesType.Coins, Item(typeof(double)) },
                { FeaturesType.MinTotalBet, Item(typeof(double)) },
                { FeaturesType.AverageTotalBet, Item(typeof(int)) },
                { FeaturesType.Progressive, Item(typeof(int)) },
                { FeaturesType.JackPot, Item(typeof(int)) },
                { FeaturesType.GameFields, Item(typeof(NreGameFields)) },
                { FeaturesType.BonusGame, Item(typeof(int)) },
                { FeaturesType.FreeSpins, Item(typeof(int)) },
                { FeaturesType.FreeSpinsModeId, Item(typeof(int)) },
                { FeaturesType.CollectingItem, Item(typeof(int)) },
                { FeaturesType.JackpotBetRanges, Item(typeof(NreJackpotBetRanges)) },
            };

        /// <summary>
        /// Builds one table entry; the item type is the only part that varies.
        /// </summary>
        private static KeyValuePair<Type, Func<object[], object[]>> Item(Type itemType)
        {
            return new KeyValuePair<Type, Func<object[], object[]>>(itemType, AsRead);
        }
    }
}
