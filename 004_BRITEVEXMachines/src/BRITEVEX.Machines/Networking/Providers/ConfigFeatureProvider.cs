/*
 * Turns start-game configs into NRE feature triggers. Convert walks the configs in order, and for
 * each config it first adds triggers for its sub-config references and then triggers for its own
 * value entries. Sub-config ids are looked up in the same configs array, and the referenced
 * config's feature type picks the win type. Value entries are mapped by key to a win type, and
 * their JSON array text is deserialized using the item type and post-action from
 * NreFeatureTriggerConversionTable. Every trigger targets "USER" with target id 0 and carries the
 * owning config's FeatureId and FeatureType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.GameNRE.Model.Converters;
using Evtero.Ext;
using Evtero.Json;

namespace BRITEVEX.Machines.Networking.Providers
{
    public class ConfigToFeatureMessageConverter
    {
        /// <summary>
        /// Only value keys listed here produce triggers; CreateFeature skips any other key, so a
        /// new win type is emitted only after it gets an entry here.
        /// </summary>
        private readonly Dictionary<string, FeaturesType> _valueKeyToWinTypeMapping =
            new Dictionary<string, FeaturesType>
            {
                ["multiplier"] = FeaturesType.MULTIPLIER,
                ["coins"] = FeaturesType.COINS,
                ["minTotalBet"] = FeaturesType.MIN_TOTAL_BET,
                ["averageTotalBetId"] = FeaturesType.AVERAGE_TOTAL_BET_ID,
                ["progressiveId"] = FeaturesType.PROGRESSIVE_ID,
                ["gameFields"] = FeaturesType.GAME_FIELDS,
                ["jackpotType"] = FeaturesType.JACKPOT_TYPE,
                ["jackpotId"] = FeaturesType.JACKPOT_ID,
                ["bonusGame"] = FeaturesType.BONUS_GAME,
                ["freeSpins"] = FeaturesType.FREE_SPINS,
                ["freeSpinModeId"] = FeaturesType.FREE_SPIN_MODE_ID,
                ["collectingItem"] = FeaturesType.COLLECTING_ITEM,
                ["featureRanges"] = FeaturesType.FEATURE_RANGES
            };

        /// <summary>
        /// One config may yield both kinds of trigger, and its sub-feature triggers always come
        /// before its value triggers in the result. A config with neither sub-configs nor values
        /// yields nothing.
        /// </summary>
        public NreFeaturesTrigger[] Convert(StartGameConfig[] configs)
        {
            var nreFeatureTriggers = new List<NreFeaturesTrigger>();

            foreach (var config in configs)
            {
                if (!config.SubConfigs.IsNullOrEmpty())
                {
                    nreFeatureTriggers.AddRange(
                        CreateSubFeature(config, configs));
                }

                if (!config.Values.IsNullOrEmpty())
                {
                    nreFeatureTriggers.AddRange(
                        CreateFeature(config));
                }
            }
            
            return nreFeatureTriggers.ToArrayOrSelf();
        }

        private List<NreFeaturesTrigger> CreateFeature(StartGameConfig config)
        {
            var triggerId = config.FeatureId;
            var triggerType = config.FeatureType;
            var nreFeatureTriggers = new List<NreFeaturesTrigger>();
            // Each entry yields at most one trigger; for example, Values {"coins": "[500]",
            // "label": "x"} yields one COINS trigger and ignores "label".
            foreach (var (key, value) in config.Values)
            {
                if (_valueKeyToWinTypeMapping.ContainsKey(key))
                {
                    var winType = _valueKeyToWinTypeMapping[key];
                    // Values come from GetValues, which parses the entry's JSON array using the
                    // conversion rule for this win type.
                    var featureTrigger = new NreFeaturesTrigger
                    {
                        TriggerType = triggerType,
                        TriggerId = triggerId,
                        TargetType = "USER",
                        TargetId = 0,
                        WinType = winType,
                        Values = GetValues(value, winType),
                    };
                    nreFeatureTriggers.Add(featureTrigger);
                }
            }

            return nreFeatureTriggers;
        }

        /// <summary>
        /// Builds one trigger per recognised sub-config. The parent's FeatureId and FeatureType
        /// become the trigger id and type, and the sub-config's id, or its checkpoint info, becomes
        /// the single value. A sub-config whose feature type matches none of the branches adds
        /// nothing.
        /// </summary>
        private static List<NreFeaturesTrigger> CreateSubFeature(StartGameConfig config, StartGameConfig[] configs)
        {
            var triggerId = config.FeatureId;
            var triggerType = config.FeatureType;
            var nreFeatureTriggers = new List<NreFeaturesTrigger>();
            foreach (var subConfigId in config.SubConfigs)
            {
                // Array.Find returns the first config whose Id equals the referenced id, so each
                // id in SubConfigs must name an entry of the same configs array.
                var subConfig = Array.Find(configs,
                    startGameConfig => startGameConfig.Id == subConfigId);

                // A CHECKPOINT whose coordinate entry is null matches none of the later branches
                // either, so it produces no trigger.
                if (subConfig.FeatureType == "CHECKPOINT" 
                    && subConfig.Values["coordinate"] != null)
                {
                    var featureTrigger = CreateSubFeatureTrigger(triggerId, triggerType);
                    // The coordinate is the first element of the JSON array, read as an int; for
                    // "[7, 3]" the checkpoint gets coordinate 7.
                    var checkpointTrackFeatureValues = new NreCheckpointInfo
                    {
                        id = subConfig.FeatureId,
                        coordinate = System.Convert.ToInt32(JsonDeserializer.Deserialize<JArray>(
                                subConfig.Values["coordinate"])
                            .Select(token => token.ToObject(typeof(int)))
                            .First())
                    };
                    SetSubFeatureTriggerWinTypeAndValues(featureTrigger, FeaturesType.CHECKPOINT_TRACK, checkpointTrackFeatureValues);
                    nreFeatureTriggers.Add(featureTrigger);
                }
                else if (subConfig.FeatureType == "FEATURE_BET")
                {
                    var featureTrigger = CreateSubFeatureTrigger(triggerId, triggerType);
                    SetSubFeatureTriggerWinTypeAndValues(featureTrigger, FeaturesType.FEATURE_BET_ID, subConfig.FeatureId);
                    nreFeatureTriggers.Add(featureTrigger);
                }
                else if (subConfig.FeatureType == "PROGRESSIVE_FEATURE")
                {
                    var featureTrigger = CreateSubFeatureTrigger(triggerId, triggerType);
                    SetSubFeatureTriggerWinTypeAndValues(featureTrigger, FeaturesType.PROGRESSIVE_ID, subConfig.FeatureId);
                    nreFeatureTriggers.Add(featureTrigger);
                }
                else if (subConfig.FeatureType == "JACKPOT")
                {
                    var featureTrigger = CreateSubFeatureTrigger(triggerId, triggerType);
                    SetSubFeatureTriggerWinTypeAndValues(featureTrigger, FeaturesType.JACKPOT_ID, subConfig.FeatureId);
                    nreFeatureTriggers.Add(featureTrigger);
                }
                else if (subConfig.FeatureType == "INT_PROGRESS")
                {
                    var featureTrigger = CreateSubFeatureTrigger(triggerId, triggerType);
                    SetSubFeatureTriggerWinTypeAndValues(featureTrigger, FeaturesType.COLLECTING_ITEM, subConfig.FeatureId);
                    nreFeatureTriggers.Add(featureTrigger);
                }
            }

            return nreFeatureTriggers;
        }

        private static NreFeaturesTrigger CreateSubFeatureTrigger(int triggerId, string triggerType)
        {
            var featureTrigger = new NreFeaturesTrigger
            {
                TriggerType = triggerType,
                TriggerId = triggerId,
                TargetType = "USER",
                TargetId = 0,
            };
            return featureTrigger;
        }

        private static void SetSubFeatureTriggerWinTypeAndValues(NreFeaturesTrigger featureTrigger,
            FeaturesType featureType, object objectValue)
        {
            featureTrigger.WinType = featureType;
            // Wraps the single value in a one-element array, the same array shape that value-based
            // triggers get from GetValues.
            featureTrigger.Values = new[] {objectValue};
        }

        /// <summary>
        /// Parses a JSON array of values for a win type. For types listed in ValuesItemTypes, each
        /// token is converted to the table's item type and the whole array then goes through the
        /// table's post-action. Other types fall back to object items and are returned as they are.
        /// </summary>
        private static object[] GetValues(object values, FeaturesType featuresType)
        {
            var hasValueType = NreFeatureTriggerConversionTable.ValuesItemTypes.TryGetValue(featuresType, out var valueTypeAndPostaction);
            Type valueType;
            if (hasValueType)
            {
                valueType = valueTypeAndPostaction.Key;
            }
            else
            {
                valueType = typeof(object);
            }
            
            // Each array token becomes one element, so "[1, 2]" gives a two-element array before
            // any post-action runs.
            var deserializedValues = JsonDeserializer.Deserialize<JArray>(values)
                .Select(token => token.ToObject(valueType))
                .ToArray();

            if (!hasValueType)
            {
                return deserializedValues;
            }
        
            return valueTypeAndPostaction.Value(deserializedValues);
        }
    }
}
