// The app's package as the start installs it on the stand-in device: assets/package.zip, which Evtero's resource
// manager opens at the game's start. The first commit holds no art (no scenes, images or fonts), so the package holds
// only what the code reads to start: the scene coordinate system ("scene.resolution", the height in game units),
// and the content folders the bootstrapper opens by name (each a content manager of the resource hierarchy).
using System.IO;
using System.IO.Compression;
using System.Text;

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
