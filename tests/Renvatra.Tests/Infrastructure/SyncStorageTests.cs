/*
 * Sets the SyncStorage provider to its .NET implementation and checks file operations through
 * IDirectory and IFile against the real disk in a temp folder. Writing with Create twice and then
 * with Append shows that Create truncates and Append adds to the end. The result is read both
 * through System.IO and through the abstraction. Initialize sets the static Provider that later
 * calls use.
 */
using System;
using System.IO;
using System.Linq;
using SyncPclStorage;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class SyncStorageTests
    {
        private static void Write(IFile file, SyncFileMode mode, string text)
        {
            using (var writer = new StreamWriter(file.Open(mode)))
                writer.Write(text);
        }

        [Fact]
        public void Files_are_kept_on_disk_created_over_appended_and_deleted()
        {
            string root = Path.Combine(Path.GetTempPath(), "renvatra-sync-" + Guid.NewGuid().ToString("N"));
            SyncPclStorage.SyncStorage.Initialize(new SyncPclStorage.NET.SyncStorage());
            // Only the Settings subdirectory is created explicitly, and the later path assertion
            // shows that the file lands under root/Settings.
            IDirectory dir = SyncPclStorage.SyncStorage.Provider.OpenDirectory(root).Subdirectory("Settings");
            dir.Create();
            IFile file = dir.File("user.json");

            Write(file, SyncFileMode.Create, "old text");
            // The second Create replaces "old text" completely instead of overwriting only its
            // first bytes.
            Write(file, SyncFileMode.Create, "{\"a\":1}");
            Write(file, SyncFileMode.Append, "\n{\"b\":2}");

            Assert.Equal("{\"a\":1}\n{\"b\":2}", File.ReadAllText(Path.Combine(root, "Settings", "user.json")));
            using (var reader = new StreamReader(dir.File("user.json").Open(SyncFileMode.OpenForRead)))
                Assert.StartsWith("{\"a\":1}", reader.ReadToEnd());
            // The "*.json" filter finds exactly this file, under the same Path as the handle that
            // wrote it.
            Assert.Equal(new[] { file.Path }, dir.GetFiles("*.json").Select(f => f.Path));

            file.Delete();
            // A new handle is used after Delete, so Exists reflects the disk rather than the old
            // handle.
            Assert.False(dir.File("user.json").Exists);
            Directory.Delete(root, true);
        }
    }
}
