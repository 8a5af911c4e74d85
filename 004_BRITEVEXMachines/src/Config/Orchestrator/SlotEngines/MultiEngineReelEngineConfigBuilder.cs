/*
 * Builds the activity detector of a multi-engine reel component from configuration data. The
 * constructor registers four string keys in Builder, each mapped to a static method that reads its
 * settings from a dictionary, creates one detector and hands it to SetActivityDetector. When no
 * specific entry applies, DefaultConfigInit falls back to the always-active detector. The settings
 * are read with the Dictionary indexer, so a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors;
using BRITEVEX.Machines.SlotEngine.Builders;
using static BRITEVEX.Machines.SlotEngine.SlotEngineExt;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public class MultiEngineReelEngineConfigBuilder
        : BaseConfigBuilder<DefaultMultiEngineReelEngineComponent>
    {
        public MultiEngineReelEngineConfigBuilder()
        {
            Builder["ActivityDetectorBySpinMode"] = ApplyActivityDetectorBySpinMode;
            Builder["AlwaysActiveDetector"] = ApplyAlwaysActiveDetector;
            Builder["ActivityDetectorByFreeSpinModeId"] = ApplyActivityDetectorByFreeSpinModeId;
            Builder["ActivityDetectorByFreeSpinCount"] = ApplyActivityDetectorByFreeSpinCount;
        }

        /// <summary>
        /// Uses the always-active detector as the default; the data argument is not read.
        /// </summary>
        protected override void DefaultConfigInit(Dictionary<string, object> data,
            DefaultMultiEngineReelEngineComponent target)
        {
            ApplyAlwaysActiveDetector(data, target);
        }

        /// <summary>
        /// Reads two arrays of game-field ids, one for regular spins and one for free spins, and
        /// passes both to the detector unchanged.
        /// </summary>
        private static void ApplyActivityDetectorBySpinMode(Dictionary<string, object> data,
            DefaultMultiEngineReelEngineComponent reelEngineComponent)
        {
            int[] regularGameFieldIds = data["regularGameFieldIds"].GetIntArr();
            int[] freeSpinGameFieldIds = data["freeSpinGameFieldIds"].GetIntArr();

            reelEngineComponent.SetActivityDetector(
                new ActivityDetectorBySpinMode(regularGameFieldIds, freeSpinGameFieldIds));
        }

        /// <summary>
        /// Builds a map from free-spin mode id to active game-field ids. Example: [{modeId: 2,
        /// activeGameFields: [1, 3]}] gives {2: [1, 3]}. If a mode id appears more than once, the
        /// later entry replaces the earlier one.
        /// </summary>
        private static void ApplyActivityDetectorByFreeSpinModeId(Dictionary<string, object> data,
            DefaultMultiEngineReelEngineComponent reelEngineComponent)
        {
            int regularGameFieldId = Convert.ToInt32(data["regularGameFieldId"]);
            List<Dictionary<string, object>> freeSpinGameFieldsConfig =
                data["freeSpinGameFieldsConfig"].ParseJArray();
            var map = new Dictionary<int, int[]>();
            foreach (var modeConfig in freeSpinGameFieldsConfig)
            {
                int modeId = modeConfig["modeId"].Int();
                int[] activeGameFields = modeConfig["activeGameFields"].GetIntArr();
                map[modeId] = activeGameFields;
            }

            reelEngineComponent.SetActivityDetector(
                new ActivityDetectorByFreeSpinModeId(map, regularGameFieldId));
        }

        /// <summary>
        /// Works like the mode-id variant but keys the map by free-spin count, and also passes a
        /// default game-field id to the detector. Duplicate counts keep the last entry.
        /// </summary>
        private static void ApplyActivityDetectorByFreeSpinCount(Dictionary<string, object> data,
            DefaultMultiEngineReelEngineComponent reelEngineComponent)
        {
            int regularGameFieldId = Convert.ToInt32(data["regularGameFieldId"]);
            int defaultGameFieldId = Convert.ToInt32(data["defaultGameFieldId"]);
            List<Dictionary<string, object>> freeSpinGameFieldsConfig =
                data["freeSpinGameFieldsConfig"].ParseJArray();
            var map = new Dictionary<int, int[]>();
            foreach (var modeConfig in freeSpinGameFieldsConfig)
            {
                int fsCount = modeConfig["count"].Int();
                int[] activeGameFields = modeConfig["activeGameFields"].GetIntArr();
                map[fsCount] = activeGameFields;
            }

            reelEngineComponent.SetActivityDetector(
                new ActivityDetectorByFreeSpinCount(map, regularGameFieldId, defaultGameFieldId));
        }

        /// <summary>
        /// Takes no settings from data.
        /// </summary>
        private static void ApplyAlwaysActiveDetector(Dictionary<string, object> data,
            DefaultMultiEngineReelEngineComponent reelEngineComponent)
        {
            reelEngineComponent.SetActivityDetector(new AlwaysActiveDetector());
        }
    }
}
