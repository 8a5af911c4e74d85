/*
 * Checks a file-per-key settings store kept under a temporary folder. A property written through
 * one settings provider is read back by a new provider over a new store. Remove and Clear drop
 * keys from Get, IsSet and GetAllKeys.
 */
using System;
using System.IO;
using FilePerKeyValueStorage = Core.Settings.FilePerKeyValueStorage;
using Core.Storage;
using SYDENOR.Common.Env;
using SYDENOR.Common.Settings;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class SettingsStorageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder under the
        /// temp path, and Dispose deletes it with its contents.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-settings-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// Each call makes a new store over the same Settings subfolder, so a second call stands
        /// for a restart.
        /// </summary>
        private FilePerKeyValueStorage Storage()
        {
            return new FilePerKeyValueStorage(new FileSystemDirectory(_root).Subdirectory("Settings"), new JsonObjectSerializer());
        }

        [Fact]
        public void SettingSurvivesRestartOnDisk()
        {
            new ApplicationSettingsProvider(Storage()).GetProperty("LaunchCount", 0).Value = 3;

            var reloaded = new ApplicationSettingsProvider(Storage());

            Assert.Equal(3, reloaded.GetProperty("LaunchCount", 0).Value);
            // The value lives in one file named after its key.
            Assert.True(File.Exists(Path.Combine(_root, "Settings", "LaunchCount")));
        }

        [Fact]
        public void RemovedAndClearedKeysAreGone()
        {
            var storage = Storage();
            storage.Put("a", "x");
            storage.Put("b", 2);
            storage.Remove("a");

            Assert.False(storage.IsSet<string>("a"));
            Assert.Equal("fallback", storage.Get("a", "fallback"));
            Assert.Equal(new[] { "b" }, storage.GetAllKeys());

            storage.Clear();
            Assert.Empty(storage.GetAllKeys());
        }
    }
}
