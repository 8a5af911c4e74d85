using System;
using System.Collections.Generic;

namespace BRITEVEX.GameNRE.Model.Converters
{
    // The item type of the values of each feature trigger that the machines build from the start-game config
    // (ConfigToFeatureMessageConverter): the config holds them as JSON arrays under a value key; each item is read
    // as the type below, and the post action gives the trigger's Values from the items read.
    // Ids (of an average total bet, a progressive, a jackpot, a free spins mode, a collected item) and counts are ints,
    // amounts are doubles, as the readers take them (JackpotComponent, MinTotalBetCollection, JackpotWinChanceTooltip).
    public static class NreFeatureTriggerConversionTable
    {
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

        private static KeyValuePair<Type, Func<object[], object[]>> Item(Type itemType)
        {
            return new KeyValuePair<Type, Func<object[], object[]>>(itemType, AsRead);
        }
    }
}
