// The app's package as the start installs it on the stand-in device: assets/package.zip, which Evtero's resource
// manager opens at the game's start. The first commit holds no art (no scenes, images or fonts), so the package holds
// only what the code reads to start: the scene coordinate system ("scene.resolution", the height in game units),
// and the content folders the bootstrapper opens by name (each a content manager of the resource hierarchy).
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
        public static readonly string[] Folders = { "DebugFont", "Popups" };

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
                foreach (var folder in Folders)
                {
                    Add(zip, folder + "/folder.txt", folder);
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
            using (var stream = zip.CreateEntry(name, CompressionLevel.NoCompression).Open())
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
