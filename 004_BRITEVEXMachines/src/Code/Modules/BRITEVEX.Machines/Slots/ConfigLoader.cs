/*
 * Loads the machine config from conf.json and every file it names through LoadConfig entries,
 * merging them into one ConfigData. Each file is read, its art component is split into constants,
 * triggers, resources and anims on a container, its LoadConfig paths are collected and loaded
 * depth-first into that same container, and the container is then merged into its parent. Entries
 * already in the parent win over later ones. Load finally rebuilds a single art component from the
 * merged blocks. Init must run before Load, and Clean disposes the content node and the last
 * stream and reader.
 */
using Core;
using ContentSystem;
using JsonParser.Implementation;
using Evtero.Content;
using Evtero.Ext;
using System.Collections.Generic;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.SlotEngine;
using System.IO;
using ClassExtension;
using System.Diagnostics;
using XLog;

namespace BRITEVEX.Machines.Slots
{
    public class ConfigLoader
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ConfigLoader");
        private const string ConfJsonPath = "conf.json";

        private MachinesContentProvider _provider;
        private ContentNode _configContentNode;

        /// <summary>
        /// These hold only the most recently opened stream and reader; each load disposes the
        /// previous reader, and Clean disposes the last pair.
        /// </summary>
        private Stream _streamJson;
        private StreamReader _reader;

        public void Init(MachinesContentProvider provider)
        {
            _provider = provider;
            _configContentNode = _provider.Get(_provider.GetConfigFolder());
        }

        public ConfigData Load()
        {
            // The root call passes no parent, so the root container becomes the merge target for
            // all nested files.
            ConfigDataContainer config = LoadConfig(null, ConfJsonPath);
            UpdateArtConfig(config);

            return config.Data;
        }

        private ConfigDataContainer LoadConfig(ConfigDataContainer mainData, string configPath)
        {
            ConfigData configData = LoadConfigFromStream(configPath);
            var container = new ConfigDataContainer {Data = configData};
            // Order matters: the art block is split off first, LoadConfig paths are read before
            // ClearBlock drops the unnamed components that carry them, and nested files load last
            // so they merge into this container.
            PatchConfigData(container);
            var loadingConfigDataList = GetLoadingConfigDataList(container.Data);
            ClearBlock(container.Data);
            UpdateConfigData(container, loadingConfigDataList);

            if (mainData != null)
            {
                // This runs after this file's own children have merged into it, so a grandchild's
                // entries reach the root through its parent.
                MergeConfigData(mainData, container, configPath);
                MergeConfigDataConstants(mainData, container, configPath);

                // The root may have no art component, which leaves these lists null; they are
                // created here so child items can be added.
                mainData.Triggers  = mainData.Triggers  ?? new List<Dictionary<string, object>>();
                mainData.Resources = mainData.Resources ?? new List<Dictionary<string, object>>();
                mainData.Anims     = mainData.Anims     ?? new List<Dictionary<string, object>>();
                MergeConfigDataBlock(mainData.Triggers,  container.Triggers,  "featureId", configPath);
                MergeConfigDataBlock(mainData.Resources, container.Resources, "resId",    configPath);
                MergeConfigDataBlock(mainData.Anims,     container.Anims,     "animId",   configPath);
            }

            return container;
        }

        private void UpdateConfigData(ConfigDataContainer mainData, List<string> list)
        {
            foreach (var path in list) 
            {
                LoadConfig(mainData, path);
            }
        }

        /// <summary>
        /// Only the first component named art is used; missing keys become empty collections, and
        /// that component is removed so the art data lives only on the container.
        /// </summary>
        public static void PatchConfigData(ConfigDataContainer config)
        {
            Dictionary<string, object> artMap = null;
            foreach (var com in config.Data.Components)
            {
                if (!com.ContainsKey("name") || !com["name"].Str().Equals("art"))
                {
                    continue;
                }
                artMap = com;
                config.Constants = com.ContainsKey("const") ? com["const"].ParseJObject() : new Dictionary<string, object>();
                config.Triggers  = com.ContainsKey("triggers") ? com["triggers"].ParseJArray() : new List<Dictionary<string, object>>();
                config.Resources = com.ContainsKey("res")      ? com["res"].ParseJArray()      : new List<Dictionary<string, object>>();
                config.Anims     = com.ContainsKey("anims")    ? com["anims"].ParseJArray()    : new List<Dictionary<string, object>>();
                break;
            }
            if (artMap != null)
            {
                config.Data.Components.Remove(artMap);
            }
        }

        private static List<string> GetLoadingConfigDataList(ConfigData mainData)
        {
            var list = new List<string>();
            foreach (var com in mainData.Components)
            {
                if (!com.ContainsKey("LoadConfig"))
                {
                    continue;
                }
                // The value is passed unchanged to LoadConfigFromStream as the path to open.
                list.Add(com["LoadConfig"].Str());
            }
            return list;
        }

        private static void ClearBlock(ConfigData mainData)
        {
            // Iterates backward so RemoveAt does not shift indexes still to be visited; a
            // component without a name would make the name lookups in MergeConfigData throw.
            for (var i = mainData.Components.Count - 1; i >= 0; i--)
            {
                if (!mainData.Components[i].ContainsKey("name"))
                {
                    mainData.Components.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds each child component whose name is not yet in the parent; on a name clash the
        /// parent's component stays and the clash is only logged at debug level.
        /// </summary>
        private static void MergeConfigData(ConfigDataContainer mainData, ConfigDataContainer subData, string configPath)
        {
            foreach (var subComponent in subData.Data.Components)
            {
                var subComponentName = subComponent["name"].Str();
                var mainDataCount = mainData.Data.Components.Count;
                var hasComponent = false;
                for (var j = 0; j < mainDataCount; j++)
                {
                    if (!mainData.Data.Components[j]["name"].Str().Equals(subComponentName))
                    {
                        continue;
                    }
                    hasComponent = true;
                    Log.Debug("We have conflict of name - " + subComponentName + " in " + configPath);
                    break;
                }
                if (!hasComponent)
                {
                    mainData.Data.Components.Add(subComponent);
                }
            }
        }

        /// <summary>
        /// Same first-wins rule for the art lists, matched on the given id key; a clash logs a
        /// warning and calls Debugger.Break. Every item on both sides must contain the key, or the
        /// indexer throws, and a null child list adds nothing.
        /// </summary>
        private static void MergeConfigDataBlock(List<Dictionary<string, object>> mainData, List<Dictionary<string, object>> subData, string key, string configPath)
        {
            if (subData == null)
            {
                return;
            }
            foreach (var subItem in subData)
            {
                var subItemIdStr = subItem[key].Str();
                var mainDataCount = mainData.Count;
                var hasItem = false;
                for (var i = 0; i < mainDataCount; i++)
                {
                    if (!mainData[i][key].Str().Equals(subItemIdStr))
                    {
                        continue;
                    }
                    hasItem = true;
                    Log.Warn("We have conflict of Art " + key + ": " + subItemIdStr + " in " + configPath);
                    Debugger.Break();
                    break;
                }
                if (!hasItem)
                {
                    mainData.Add(subItem);
                }
            }
        }

        private static void MergeConfigDataConstants(ConfigDataContainer mainData, ConfigDataContainer jsonConfig, string configPath)
        {
            Dictionary<string, object> mainConstants = mainData.Constants;
            Dictionary<string, object> jsonConstants = jsonConfig.Constants;
            // Returns without merging when either side has no constants, as happens for a file
            // with no art component.
            if (mainConstants == null || jsonConstants == null)
            {
                return;
            }
            foreach (var keyValuePair in jsonConstants)
            {
                var keyStr = keyValuePair.Key.Str();
                // Existing parent keys win: with parent {a:1} and child {a:2, b:3}, the result is
                // {a:1, b:3}.
                if (mainConstants.ContainsKey(keyStr))
                {
                    Log.Debug("We have conflict of Art:const - " + keyStr + " in " + configPath);
                    continue;
                }
                mainConstants.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Rebuilds one art component from the merged blocks and appends it; the name entry is
        /// added, and the component appended, only when the IsNullOrEmpty check finds entries.
        /// </summary>
        private static void UpdateArtConfig(ConfigDataContainer config) {
            var artComponent = new Dictionary<string, object>();
            var constants       = config.Constants;
            if (constants != null)
            {
                artComponent.Add("const", constants);
            }
            var triggers = config.Triggers;
            if (triggers != null)
            {
                artComponent.Add("triggers", triggers);
            }
            var resources = config.Resources;
            if (resources != null)
            {
                artComponent.Add("res", resources);
            }
            var anims = config.Anims;
            if (anims != null)
            {
                artComponent.Add("anims", anims);
            }
            if (!artComponent.IsNullOrEmpty())
            {
                artComponent.Add("name", "art");
                config.Data.Components.Add(artComponent);
            }
        }

        /// <summary>
        /// The whole file is read into a string before returning, so disposing this reader during
        /// the next nested load leaves already-parsed data intact; disposing a StreamReader also
        /// closes its stream. Being virtual, it lets a subclass supply config data another way.
        /// </summary>
        protected virtual ConfigData LoadConfigFromStream(string configPath) {
            _streamJson = _configContentNode.ContentManager.OpenStream(configPath);
            _reader.DisposeIfNotNull();
            _reader = new StreamReader(_streamJson);
            return JsonConvert.DeserializeObject<ConfigData>(_reader.ReadToEnd());
        }


        #region Clean

        /// <summary>
        /// Readers from earlier nested loads were already disposed during loading, so only the last
        /// pair in the fields remains here.
        /// </summary>
        public void Clean()
        {
            _configContentNode.DisposeIfNotNull();
            _streamJson.DisposeIfNotNull();
            _reader.DisposeIfNotNull();
        }

        #endregion
    }
}
