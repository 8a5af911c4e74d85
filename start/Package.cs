// The app's package as the start installs it on the stand-in device: assets/package.zip, which Evtero's resource
// manager opens at the game's start. The first commit holds no art (no scenes, images or fonts), so the package holds
// only what the code reads to start: the scene coordinate system ("scene.resolution", the height in game units),
// the content folders the bootstrapper opens by name (each a content manager of the resource hierarchy), the version of
// the remote assets it asks the server for ("assets.version"), the event streaming config (EventStream/config.json);
// and for each machine SlotFactory names, its package game{id}.zip (the folders a machine opens), under Game/Common,
// which holds the machines' default config.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using SYDENOR.Common.UI;

namespace Renvatra.Start
{
    public static class Package
    {
        public const int SceneResolution = 1536;

        /// <summary>The content folders the app opens by name while it starts.</summary>
        public static readonly string[] Folders = { "DebugFont", "Popups", "Game/Common", "EventStream" };

        /// <summary>The folders of a machine's package: MachineGameController moves loading, slot and bonus under common.</summary>
        public static readonly string[] MachineFolders = { "common", "loading", "slot", "bonus" };

        /// <summary>
        /// The machines' base config (Game/Common/default_config.json, which SlotPreloaderStrategy reads through the slot
        /// folder's parents and merges a machine's game_config.json over): the spin's timings, no reel strips (the reels
        /// spin the strips START_GAME gives).
        /// </summary>
        public const string DefaultConfig =
            "{ \"staticConfig\": { \"spinFramerate\": 60 },\n" +
            "  \"regularSpin\": { \"spinSpeed\": 1, \"nextSpinDelay\": 100, \"wins:linesBlink\": 2, \"wins:blinkTime\": 500,\n" +
            "    \"spinDuration\": { \"spinStartDelay\": 100, \"spinStopDelay\": 200, \"startSwingDuration\": 100, \"accelerationDuration\": 200, \"continueDuration\": 500, \"bounceDuration\": 100 } },\n" +
            "  \"freeSpin\": { \"spinSpeed\": 1, \"nextSpinDelay\": 100, \"wins:linesBlink\": 2, \"wins:blinkTime\": 500,\n" +
            "    \"spinDuration\": { \"spinStartDelay\": 100, \"spinStopDelay\": 200, \"startSwingDuration\": 100, \"accelerationDuration\": 200, \"continueDuration\": 500, \"bounceDuration\": 100 } },\n" +
            "  \"giftSpin\": { \"spinSpeed\": 1, \"nextSpinDelay\": 100, \"wins:linesBlink\": 2, \"wins:blinkTime\": 500,\n" +
            "    \"spinDuration\": { \"spinStartDelay\": 100, \"spinStopDelay\": 200, \"startSwingDuration\": 100, \"accelerationDuration\": 200, \"continueDuration\": 500, \"bounceDuration\": 100 } },\n" +
            "  \"anticipationParameters\": { \"anticipationIcons\": [], \"anticipationMinIconsForWin\": [], \"anticipationReels\": [], \"spinSpeed\": 1,\n" +
            "    \"continueDurationAnticipating\": 1000, \"continueDurationNotAnticipating\": 500 } }\n";

        /// <summary>The version of the remote assets the app asks for (ResourceManager.RemoteAssetsVersion).</summary>
        public const string AssetsVersion = "1.0.0";

        /// <summary>Writes package.zip into the assets folder that Application.InstallPackage puts into the APK.</summary>
        public static void Write(string assetsFolder)
        {
            Directory.CreateDirectory(assetsFolder);
            var path = Path.Combine(assetsFolder, "package.zip");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Add(zip, "scene.resolution", SceneResolution + "\n");
                Add(zip, "assets.version", AssetsVersion + "\n");
                Add(zip, "EventStream/config.json", EventStreamingConfig());
                foreach (var folder in Folders)
                {
                    Add(zip, folder + "/folder.txt", folder);
                }
                Add(zip, "Game/Common/default_config.json", DefaultConfig);
                foreach (var id in Machines())
                {
                    Add(zip, "game" + id + ".zip", MachinePackage(id));
                }
                foreach (var scene in PlaceholderScenes())
                {
                    Add(zip, scene, BlankScene);
                    Console.WriteLine("[package] placeholder scene " + scene);
                }
            }
        }

        /// <summary>A blank placeholder scene: the root only, no children (the first commit holds no scene files).</summary>
        public const string BlankScene = "{ \"root\": { } }\n";

        /// <summary>The aspect suffixes a scene path's '@' stands for (SceneFactory.ResolvePath).</summary>
        private static readonly string[] AspectSuffixes = { "16x9", "5x3", "3x2", "4x3" };

        /// <summary>
        /// The scene files the app's views name ([SceneResource] on their classes), each in its folder's content manager
        /// under every aspect it may ask for: the package answers them with blank placeholders.
        /// </summary>
        public static IEnumerable<string> PlaceholderScenes()
        {
            var names = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var type in AppTypes(typeof(SceneResourceAttribute).Assembly))
            {
                foreach (var attribute in type.GetCustomAttributes<SceneResourceAttribute>(false))
                {
                    var path = attribute.SceneObjectResourcePath;
                    if (string.IsNullOrEmpty(path))
                        continue;
                    path = path.Replace('\\', '/');
                    foreach (var suffix in AspectSuffixes)
                        names.Add(path.Replace(SceneResourceAttribute.AspectPattern, suffix));
                }
            }
            return names;
        }

        /// <summary>The ids of the machines SlotFactory names.</summary>
        public static IEnumerable<int> Machines()
        {
            var slots = new BRITEVEX.Machines.Slots.SlotFactory(null);
            return Enumerable.Range(1, 999).Where(slots.IsSupported);
        }

        /// <summary>
        /// The scenes every machine opens by path in its folders: the loading screen (PreloaderController), and the slot's
        /// scene, emotions, icons and sounds, flat or deep (CreateSlotComponent, EmotionsGameComponent, IconModelComponent),
        /// which the preloader's components load before the first image (LineRendererComponent's line.png, art).
        /// </summary>
        public static readonly string[] MachineScenes = { "loading/scene.object", "slot/scene.object", "slot/emotions.object", "slot/icons.object", "slot/sounds.object", "slot/icons/icons.object", "slot/sounds/sounds.object" };

        /// <summary>A machine's package: its folders, each holding its name, and blank placeholders of its scenes (no art).</summary>
        private static byte[] MachinePackage(int id)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var folder in MachineFolders)
                    {
                        Add(zip, folder + "/folder.txt", folder);
                    }
                    foreach (var scene in MachineScenes)
                    {
                        Add(zip, scene, BlankScene);
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The event streaming config in its plainest form (EventStreamingConfigParser): every event type the app's event
        /// classes name, in no group, each sent always (base_percent x the default 100 is the whole of the sampling range).
        /// </summary>
        public static string EventStreamingConfig()
        {
            var types = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var type in AppTypes(typeof(SceneResourceAttribute).Assembly).Where(t => typeof(EventStreaming.ESEventBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var eventType = EventType(type);
                if (!string.IsNullOrEmpty(eventType))
                    types.Add(eventType);
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                version = "1",
                base_url = string.Empty,
                base_percent = 1000000,
                base_info = new Dictionary<string, string>(),
                events = types.Select(t => new Dictionary<string, string> { { "event_type", t }, { "event_group", string.Empty }, { "event_sub_group", string.Empty } })
            });
        }

        // The type an event class sends (its constructor hands it to ESEventBase), made with default arguments; null when it can't be made so.
        private static string EventType(Type type)
        {
            foreach (var constructor in type.GetConstructors())
            {
                try
                {
                    var arguments = constructor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                    return ((EventStreaming.ESEventBase)constructor.Invoke(arguments)).event_type;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        private static IEnumerable<Type> AppTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static void Add(ZipArchive zip, string name, string text)
        {
            Add(zip, name, Encoding.UTF8.GetBytes(text));
        }

        private static void Add(ZipArchive zip, string name, byte[] bytes)
        {
            using (var stream = zip.CreateEntry(name, CompressionLevel.NoCompression).Open())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
