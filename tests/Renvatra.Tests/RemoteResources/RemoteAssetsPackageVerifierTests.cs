using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using BRITEVEX.Shared.Settings;
using ContentSystem;
using Core.Settings;
using Core.Storage;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Evtero.Resource.Package;
using Evtero.Storage;
using Evtero.Zip;
using Xunit;

namespace Renvatra.Tests.RemoteResources
{
    public class RemoteAssetsPackageVerifierTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-assets-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        // The asset server's addresses (the app's resolver comes from the stage data; none is built).
        private class UrlResolver : IAssetsUrlResolver
        {
            public string ResolveAssets(string file) => "http://127.0.0.1/assets/" + file;
            public string ResolveAssetsMap(string file) => "http://127.0.0.1/assets/" + file + "?v=1";
            public string ResolveGameAssets(string file) => "http://127.0.0.1/games/" + file;
            public string ResolveResourceV3(int id, string version) => "http://127.0.0.1/v3/" + id + "/" + version;
            public string ResolveResourceV3(int id, string version, string locale) => ResolveResourceV3(id, version) + "/" + locale;
            public string ResolveResource(string file) => "http://127.0.0.1/res/" + file;
            public string ResolveIcon(int gameId) => "http://127.0.0.1/icons/" + gameId;
            public string ResolveMachineUnlockBackground(int gameId) => "http://127.0.0.1/unlock/" + gameId;
        }

        // A binary package (Evtero.Resource.Package layout) holding one entry.
        private static byte[] BinaryPackage(string name, byte[] content)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var nameBytes = Encoding.UTF8.GetBytes(name);
            writer.Write(PackageFile.Signature);
            writer.Write(PackageFile.Version);
            writer.Write(1);
            writer.Write((ushort)nameBytes.Length);
            writer.Write(nameBytes);
            writer.Write(4L + 2 + 4 + 2 + nameBytes.Length + 16);
            writer.Write((long)content.Length);
            writer.Write(content);
            return stream.ToArray();
        }

        [Fact]
        public async Task A_binary_package_as_the_assets_map_gives_it_passes_and_a_damaged_copy_is_refused()
        {
            Directory.CreateDirectory(_root);
            File.WriteAllText(Path.Combine(_root, "assets.version"), "1.0.0");
            var bytes = BinaryPackage("lobby/background.png", Encoding.ASCII.GetBytes("640 960 picture"));
            File.WriteAllBytes(Path.Combine(_root, "lobby.bip"), bytes);
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes("{ \"other\": { \"assets_cache_id\": \"c7\" } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            var settings = new FilePerKeyValueStorage(new FileSystemDirectory(Path.Combine(_root, "Settings")), new SYDENOR.Common.Env.JsonObjectSerializer());
            settings.Put("cache_id", "c7");
            settings.Put("assets.json", new Assets { Version = "1.0.0", Packages = new[] { new Package
            {
                Id = "lobby", Path = "lobby.bip", Version = "3.0", Size = bytes.Length, Flags = PackageFlags.Binary,
                Crc32 = new MemoryStream(bytes).CalculateCrc32(4096).ToString("x8"), Tags = new List<string>()
            } } });
            var fileStorage = new FileStorage(_root);
            var assetsSettings = new DownloadAssetsSettings(fileStorage);
            var provider = new ExtendedRemoteAssetsProvider(new UrlResolver(), null, new ContentProvider(new ContentHierarchy(new ContentNode("", null))),
                assetsSettings, settings, null, new RemoteResourcesSettings(config), assetsSettings, fileStorage);
            await provider.Initialize();
            var directory = new FileSystemDirectory(_root);
            var verifier = new RemoteAssetsPackageVerifier(new RemoteAssetsStorage(directory, null, null), provider, directory);
            var package = Assert.Single(provider.GetRemoteResources("lobby"));

            Assert.True(verifier.Verify(package, true));

            bytes[bytes.Length - 3] ^= 0x20;
            File.WriteAllBytes(Path.Combine(_root, "lobby.bip"), bytes);
            Assert.False(verifier.Verify(package, true));
        }
    }
}
