/*
 * Writes package.zip, a set of minimal assets that AppHost installs. It holds a scene resolution
 * and assets version, an event-streaming config, folder markers and a default spin config. It also
 * holds one nested zip per supported machine and a blank scene for each scene path the UI assembly
 * declares. The scene and event lists come from reflection over the assembly holding
 * SceneResourceAttribute, which still works when some types fail to load. All entries are stored
 * uncompressed, with text encoded as UTF-8.
 */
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

        /// <summary>
        /// Each folder gets a folder.txt entry whose content is the folder's own name.
        /// </summary>
        public static readonly string[] Folders = { "DebugFont", "Popups", "Game/Common", "EventStream" };

        public static readonly string[] MachineFolders = { "common", "loading", "slot", "bonus" };

        /// <summary>
        /// Spin timing config written as Game/Common/default_config.json; the regular, free and
        /// gift spin modes all share identical settings.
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

        public const string AssetsVersion = "1.0.0";

        public static void Write(string assetsFolder)
        {
            Directory.CreateDirectory(assetsFolder);
            var path = Path.Combine(assetsFolder, "package.zip");
            // Any existing package.zip is deleted first, because ZipArchiveMode.Create opens the
            // file as new and fails if it already exists.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Numbers are written as text followed by a newline.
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
                    // Each machine id becomes a nested archive entry named game<id>.zip, for
                    // example game7.zip.
                    Add(zip, "game" + id + ".zip", MachinePackage(id));
                }
                foreach (var scene in PlaceholderScenes())
                {
                    // Every collected scene path gets the same blank JSON scene, and each one is
                    // logged.
                    Add(zip, scene, BlankScene);
                    Console.WriteLine("[package] placeholder scene " + scene);
                }
            }
        }

        public const string BlankScene = "{ \"root\": { } }\n";

        /// <summary>
        /// Each declared scene path is expanded once per aspect suffix.
        /// </summary>
        private static readonly string[] AspectSuffixes = { "16x9", "5x3", "3x2", "4x3" };

        public static IEnumerable<string> PlaceholderScenes()
        {
            // The ordinal sorted set removes duplicates and fixes the order, so repeated writes
            // add scenes in the same order.
            var names = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var type in AppTypes(typeof(SceneResourceAttribute).Assembly))
            {
                foreach (var attribute in type.GetCustomAttributes<SceneResourceAttribute>(false))
                {
                    var path = attribute.SceneObjectResourcePath;
                    if (string.IsNullOrEmpty(path))
                        continue;
                    // Backslashes become forward slashes before the aspect pattern is replaced. A
                    // path containing the pattern yields four names, one per suffix, while a path
                    // without it adds a single name because the set drops the repeats.
                    path = path.Replace('\\', '/');
                    foreach (var suffix in AspectSuffixes)
                        names.Add(path.Replace(SceneResourceAttribute.AspectPattern, suffix));
                }
            }
            return names;
        }

        public static IEnumerable<int> Machines()
        {
            var slots = new BRITEVEX.Machines.Slots.SlotFactory(null);
            // Probes every id from 1 to 999 against a SlotFactory built with null and keeps the
            // ids that IsSupported accepts.
            return Enumerable.Range(1, 999).Where(slots.IsSupported);
        }

        /// <summary>
        /// Blank scene paths placed in every machine package.
        /// </summary>
        public static readonly string[] MachineScenes = { "loading/scene.object", "slot/scene.object", "slot/emotions.object", "slot/icons.object", "slot/sounds.object", "slot/icons/icons.object", "slot/sounds/sounds.object" };

        private static byte[] MachinePackage(int id)
        {
            using (var stream = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream stays usable after the archive is
                // disposed, which writes the central directory; ToArray must come after that
                // dispose.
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

        public static string EventStreamingConfig()
        {
            var types = new SortedSet<string>(StringComparer.Ordinal);
            // Only concrete ESEventBase subclasses count, and each non-empty event type string is
            // collected once, in ordinal order.
            foreach (var type in AppTypes(typeof(SceneResourceAttribute).Assembly).Where(t => typeof(EventStreaming.ESEventBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var eventType = EventType(type);
                if (!string.IsNullOrEmpty(eventType))
                    types.Add(eventType);
            }
            // Property names of the anonymous object become the JSON keys, with one events entry
            // per type and empty group fields.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                version = "1",
                base_url = string.Empty,
                base_percent = 1000000,
                base_info = new Dictionary<string, string>(),
                events = types.Select(t => new Dictionary<string, string> { { "event_type", t }, { "event_group", string.Empty }, { "event_sub_group", string.Empty } })
            });
        }

        /// <summary>
        /// Tries each public constructor with default values for value-type parameters and null for
        /// all others, returning the event_type of the first that succeeds. If every constructor
        /// throws, it returns null and the caller skips the type.
        /// </summary>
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
                // The types that did load are still returned, with the null slots for failed types
                // dropped.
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
