/*
 * Serves automation calls for the art engine through one static instance attached to
 * IAutomationAPI.Call. Register creates that instance and subscribes AutomationApiOrchestrator,
 * which dispatches on the path. "/remotedebugger" is left to the debugger component, "/sound"
 * reports sound players that are playing or paused, and any other path is read as JSON animation
 * config. The executers parsed from that config are handed to the engine's animation manager. A
 * static set of sound players persists across calls and is emptied only by Dispose.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using ArtEngine.Base.ArtEngine.Loader;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using Evtero.AudioPlayers;
using Evtero.Components;
using Evtero.Scene.V3;
using Newtonsoft.Json;
using BRITEVEX.Contracts.Common;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Dev
{
    using ArtEngine = BRITEVEX.Machines.SlotEngine.ArtEngine.Core.ArtEngine;
    using ConfigLoader = BRITEVEX.Machines.Slots.ConfigLoader;

    // NOTE: Dev
    public class AutomationApi
    {
        private const string RequestDebuggerPath = "/remotedebugger";
        private const string Sound = "/sound";

        private static readonly Logger Log = LogManager.Default.GetLogger("AutomationApi");

        /// <summary>
        /// Used to check what sound is played in the environment
        /// </summary>
        private static HashSet<SoundPlayerNode> Collection = new HashSet<SoundPlayerNode>();

        /// <summary>
        /// Set by Register; a second Register replaces it, and UnRegister then detaches only the
        /// newest one.
        /// </summary>
        private static AutomationApi instance;

        private readonly ArtEngine _engine;
        private readonly ContainerNode _canvas;

        public AutomationApi(ArtEngine engine, ContainerNode canvas)
        {
            _engine = engine;
            _canvas = canvas;
        }

        private string AutomationApiOrchestrator(string path, string json)
        {
            var result = string.Empty;

            switch (path)
            {
                case RequestDebuggerPath:
                    // this is handled by ArtEngineRemoteDebuggerComponent
                    break;
                case Sound:
                    result = AutomationApiSound();
                    break;
                default:
                    // Any unknown path, the empty path included, lands here; nothing catches here,
                    // so a JSON or parsing error reaches the code that raised Call.
                    AutomationApiArtEngine(json);
                    break;
            }

            // Every reply ends with this suffix; for example, a config call returns just
            // "\nSuccessful!!!".
            return result + "\nSuccessful!!!";
        }

        // NOTE: this is how we test art engine animations
        private void AutomationApiArtEngine(string json)
        {
            var data = JsonConvert.DeserializeObject<ConfigData>(json);

            var conf = new ConfigDataContainer();
            conf.Data = data;
            // The config is patched before its Anims are read, so the executers are built from the
            // patched data.
            ConfigLoader.PatchConfigData(conf);

            // Uses the parser built in PrepareResource, so ArtEngine must be prepared before any
            // config call arrives.
            foreach (var keyValuePair in _engine.CreatExecutes(conf.Anims))
            {
                _engine.AnimationManager.SetFeatureExecuter(keyValuePair.Key, keyValuePair.Value);
            }
        }

        private string AutomationApiSound()
        {
            var result = string.Empty;
            // Searches the whole scene tree from the canvas root on each call.
            var list = _canvas.Root.FindByType<SoundPlayerNode>();
            foreach (var gameComponent in list)
            {
                if (gameComponent.Player.State == PlayerState.Play || gameComponent.Player.State == PlayerState.Pause)
                {
                    // Remembers every player seen playing or paused, so it is reported on later
                    // calls too, while its state stays Play or Pause.
                    Collection.Add(gameComponent);

                    // A node with no parent is reported with an empty parent id.
                    var parentId = gameComponent.Parent != null ? gameComponent.Parent.Id : string.Empty;
                    var playingType = gameComponent.Player.State == PlayerState.Pause ? "pause" : "play";
                    var info = "sound(" + playingType + ") id: " + gameComponent.Id + " parent: " + parentId;
                    Log.Info(info);
                    result += info + "\n";
                }
            }

            //check playing sound
            result = "--------------------------------- \n";
            // Reports every remembered player whose state is still Play or Pause, including
            // players found on earlier calls.
            foreach (var gameComponent in Collection)
            {
                if (gameComponent.Player.State == PlayerState.Play || gameComponent.Player.State == PlayerState.Pause)
                {
                    var parentId = gameComponent.Parent != null ? gameComponent.Parent.Id : string.Empty;
                    var playingType = gameComponent.Player.State == PlayerState.Pause ? "pause" : "play";
                    var info = "sound(" + playingType + "): " + gameComponent.Id + " parent: " + parentId;
                    Log.Info(info);
                    result += info + "\n";
                }
            }

            if (result == string.Empty)
            {
                result = "sound(pause) is empty \n";
            }

            return result;
        }

        public static void Register(IAutomationAPI automationApi, ArtEngine engine, ContainerNode canvas)
        {
            instance = new AutomationApi(engine, canvas);
            automationApi.Call += instance.AutomationApiOrchestrator;
        }

        public static void UnRegister(IAutomationAPI automationApi)
        {
            // Relies on the instance stored by Register, so Register must have run first.
            automationApi.Call -= instance.AutomationApiOrchestrator;
        }

        public static void Dispose()
        {
            // Only empties the remembered players; the Call handler stays attached until
            // UnRegister.
            Collection.Clear();
        }
    }
}
