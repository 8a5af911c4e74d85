/*
 * Checks FileStorage over a temporary directory: GetEntries reports files and directories by name
 * and type, and OpenStream returns null for a missing file. CreateSubStorage opens files relative
 * to a subdirectory, and any use after Dispose throws ObjectDisposedException.
 */
using System;
using System.IO;
using System.Linq;
using Evtero.Storage;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class FileStorageTests
    {
        [Fact]
        public void A_storage_lists_its_files_and_directories_and_opens_only_existing_streams()
        {
            // A GUID-named folder under the temp path keeps runs apart, and the finally block
            // deletes it recursively.
            string root = Path.Combine(Path.GetTempPath(), "evtero-storage-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "fonts"));
            File.WriteAllText(Path.Combine(root, "fonts", "main.fnt"), "info face=Main");
            File.WriteAllText(Path.Combine(root, "scene.json"), "{}");
            try
            {
                IFileStorage storage = new FileStorage(root);
                StorageEntry[] entries = storage.GetEntries();

                Assert.Equal(StorageEntry.EntryType.Directory, entries.Single(e => e.Name == "fonts").Type);
                Assert.Equal(StorageEntry.EntryType.File, entries.Single(e => e.Name == "scene.json").Type);
                Assert.Null(storage.OpenStream("missing.png"));
                // The sub storage is rooted at fonts, so main.fnt is named without its folder.
                using (var reader = new StreamReader(storage.CreateSubStorage("fonts").OpenStream("main.fnt")))
                    Assert.Equal("info face=Main", reader.ReadToEnd());

                storage.Dispose();
                Assert.Throws<ObjectDisposedException>(() => storage.OpenStream("scene.json"));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
