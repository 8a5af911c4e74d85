/*
 * Turns raw component data into background-sound settings for a BackgroundSoundComponent. The
 * constructor registers ModifyDefault under the "ModifyDefault" key of the base builder's table,
 * and DefaultConfigInit applies the default action map and scene path. ModifyDefault starts from
 * the same defaults and overlays entries parsed from a "soundActionConfig" array, keyed by each
 * entry's "name". It can also replace the scene path with "resourcePath".
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound
{
    public class BackgroundSoundConfigBuilder : BaseConfigBuilder<BackgroundSoundComponent>
    {
        public BackgroundSoundConfigBuilder()
        {
            Builder["ModifyDefault"] = (Action<Dictionary<string, object>, BackgroundSoundComponent>)ModifyDefault;
        }

        private static void ModifyDefault(Dictionary<string, object> data, BackgroundSoundComponent target)
        {
            var soundActionConfigs = SoundActionConfig.CreateDefaultConfig();
            if (data.ContainsKey("soundActionConfig"))
            {
                foreach (Dictionary<string, object> dictionary in (List<Dictionary<string, object>>)SlotEngineExt.ParseJArray(data["soundActionConfig"]))
                {
                    // An entry whose name is already in the defaults overwrites it; if a name
                    // repeats later in the array, the later entry wins.
                    soundActionConfigs[SlotEngineExt.Str(dictionary["name"])] = SoundActionConfigParser(dictionary);
                }
            }

            var resourcePath = "slot/sounds/background/scene.object";
            
            if (data.ContainsKey("resourcePath"))
            {
                resourcePath = SlotEngineExt.Str(data["resourcePath"]);
            }
            
            target.SetConfiguration(soundActionConfigs);
            target.SetResourcePath(resourcePath);
        }

        /// <summary>
        /// Every key read here must be present, or the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private static SoundActionConfig SoundActionConfigParser(Dictionary<string, object> itemValue)
        {
            var soundActionType = GetSoundActionType(SlotEngineExt.Str(itemValue["soundActionType"]));
            var duration = SlotEngineExt.Int(itemValue["duration"]);

            var isSoundLooping = SlotEngineExt.Bool(itemValue["isSoundLooping"]);
            var playSoundDuration = SlotEngineExt.Int(itemValue["playSoundDuration"]);
            var shouldPlayForStart = SlotEngineExt.Bool(itemValue["shouldPlayForStart"]);
            var playSoundData = new PlaySoundData(isSoundLooping, playSoundDuration, shouldPlayForStart);

            var changeVolumeDuration = SlotEngineExt.Int(itemValue["changeVolumeDuration"]);
            // The volume is read as a string, parsed to double, then narrowed to float.
            var value = (float)SlotEngineExt.Double(SlotEngineExt.Str(itemValue["value"]));
            var changeVolumeData = new ChangeVolumeData(changeVolumeDuration, value);

            var soundActionData = new SoundActionData(duration, playSoundData, changeVolumeData);

            return new SoundActionConfig(soundActionType, soundActionData);
        }

        /// <summary>
        /// Matching is case-sensitive: an unknown name such as "play" maps to Empty, the same as
        /// "Empty".
        /// </summary>
        private static SoundActionType GetSoundActionType(string soundActionType)
        {
            switch (soundActionType)
            {
                case "Empty": return SoundActionType.Empty;
                case "Play": return SoundActionType.Play;
                case "Stop": return SoundActionType.Stop;
                case "Pause": return SoundActionType.Pause;
                case "ChangeVolume": return SoundActionType.ChangeVolume;
            }

            return SoundActionType.Empty;
        }

        protected override void DefaultConfigInit(Dictionary<string, object> data, BackgroundSoundComponent target)
        {
            var config = SoundActionConfig.CreateDefaultConfig();
            target.SetConfiguration(config);
            target.SetResourcePath("slot/sounds/background/scene.object");
        }
    }
}
