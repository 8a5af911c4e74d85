/*
 * GamesRepositoryCachedFactory turns machine lists keyed by machine type into the arguments of
 * GamesRepository.Factory and keeps the repository it creates as Instance. The factory delegate
 * here records the game DTOs, features and user info it receives, so the test can inspect them
 * after Create. Builder assembles the GameIconViewModelBuilder the repository needs. It uses a
 * temporary zip asset package, an in-memory JSON config, file-backed user settings, and one proxy
 * type that stands in for both the device and the slot factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Evtero;
using RemoteResources;
using Renvatra.Tests.Infrastructure;
using SYDENOR.Common.Resources;
using SM.Segmentation.API;
using Xunit;
using LobbyGameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
using SegmentGameFeature = SM.Segmentation.API.GameFeature;
using LoginMode = BRITEVEX.Shared.Common.Model.LoginMode;

namespace Renvatra.Tests.Lobby
{
    public class GamesRepositoryCachedFactoryTests
    {
        /// <summary>
        /// Fixed user values; level 14 and the experience string "1250.5" reappear as level 14 and
        /// the number 1250.5 in the response.
        /// </summary>
        private sealed class UserInfo : IUserInfoProvider
        {
            public int UserLevel { get { return 14; } }
            public string Experience { get { return "1250.5"; } }
            public string XpToNextLevel { get { return "300"; } }
            public float Progress { get { return 0.5f; } }
            public string NextLevelReward { get { return string.Empty; } }
            public event Action ProgressChanged { add { } remove { } }
        }

        // The device and slot factory answer the app's version and "not supported"; nothing else of them is read by the builder.
        public class Device : DispatchProxy
        {
            /// <summary>
            /// Any string-returning member answers "1.0"; any other member returns a new instance
            /// of its return type made by Activator.CreateInstance.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                return targetMethod.ReturnType == typeof(string) ? "1.0" : Activator.CreateInstance(targetMethod.ReturnType);
            }
        }

        // The builder the app's container gives GamesRepository, over an asset package and settings in the folder.
        private static GameIconViewModelBuilder Builder(string root)
        {
            // The package holds a single scene.resolution entry with the value 1536.
            Directory.CreateDirectory(root);
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(root, "package.zip"), ZipArchiveMode.Create))
                ResourcesTests.Add(zip, "scene.resolution", "1536\n");
            // The icon and unlock paths are format strings with two placeholders, resolved against
            // data_path.
            const string json = "{ \"other\": { \"assets_cache_id\": \"1\" }, \"stage_data\": { \"data_path\": \"https://cdn.example/\"," +
                                " \"icons_path\": \"icons/{0}/{1}.png\", \"machine_unlock_background_path\": \"unlock/{0}/{1}.png\", \"remote_resources_path\": \"res/\" } }";
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(json)));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            // The same Device proxy class serves IDeviceInfo here and ISlotFactory below.
            var device = DispatchProxy.Create<IDeviceInfo, Device>();
            var settings = new BRITEVEX.Shared.Settings.UserSettingsProvider(
                new SYDENOR.Common.Env.FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(root)));
            var uris = new BRITEVEX.Shared.UriResolver(config, new ResourceManager(new Game(new ResourcesTests.AssetsPlatform(root))), device);
            return new GameIconViewModelBuilder(null, new LoyaltyService(null, new LoyaltySettings(settings), null, null), uris, config,
                device, DispatchProxy.Create<ISlotFactory, Device>());
        }

        [Fact]
        public void Create_BuildsTheRepositoryFromTheMachinesByType_AndKeepsIt()
        {
            // A unique folder per run, deleted at the end of the test.
            var root = Path.Combine(Path.GetTempPath(), "renvatra-games-" + Guid.NewGuid().ToString("N"));
            GameInfoDto[] games = null;
            GameFeatures features = null;
            GetUserInfoResponse user = null;
            // Records what the cached factory passes in, then builds a real repository from it.
            GamesRepository.Factory factory = (g, f, u, m) =>
            {
                games = g;
                features = f;
                user = u;
                return new GamesRepository(Builder(root), g, new ProgressReporter<int>(), f, u, m);
            };
            var featureProvider = new FeatureProvider();
            // The segmentation profile enables Classics and Tournaments only.
            featureProvider.Update(new SegmentationProfile(new[] { SegmentGameFeature.Classics.ToString(), SegmentGameFeature.Tournaments.ToString() }));
            // Machine 7 appears in both the classic and the lobby lists.
            var machines = new Dictionary<string, MachineModel[]>
            {
                {
                    MachineType.Classic, new[]
                    {
                        new MachineModel { MachineId = 7, MachineName = "Seven", LevelType = 3 },
                        new MachineModel { MachineId = 9, MachineName = "Nine", LevelType = 5 }
                    }
                },
                {
                    MachineType.Lobby, new[]
                    {
                        new MachineModel { MachineId = 3, MachineName = "Three", LevelType = 20, IsMaintenance = true },
                        new MachineModel { MachineId = 7, MachineName = "Seven", LevelType = 3 }
                    }
                }
            };
            var cached = new GamesRepositoryCachedFactory(factory);

            var repository = cached.Create(machines, featureProvider, new UserInfo(), LoginMode.Standalone);

            // The created repository is also kept as Instance.
            Assert.Same(repository, cached.Instance);
            // a machine of the classic list is of the classic room (room 3), also when the lobby lists it
            Assert.Equal(new[] { 7, 9 }, repository.GetGameModelsByType(MachineType.Classic).Select(g => g.GameId));
            // Machine 7 is dropped from the lobby list because it is a classic machine, so only 3
            // remains.
            Assert.Equal(new[] { 3 }, repository.GetGameModelsByType(MachineType.Lobby).Select(g => g.GameId));
            // Three DTOs, with no duplicate for 7: the classics 7 and 9 in room 3, then the
            // lobby's 3 in room 1.
            Assert.Equal(new[] { 3, 3, 1 }, games.Select(g => g.room_type));
            // Positions count from 1 within each room: 1 and 2 for the classics, 1 for the lobby.
            Assert.Equal(new[] { 1, 2, 1 }, games.Select(g => g.game_position));
            // IsMaintenance true becomes is_maintenance 1; LevelType 20 is carried over as
            // level_type.
            Assert.Equal(1, games[2].is_maintenance);
            Assert.Equal(20, games[2].level_type);
            // Classics maps to ClassicRoom and Tournaments maps to Tournaments; BuyUnlockMachine
            // is absent because the profile does not list it.
            Assert.Contains(LobbyGameFeature.ClassicRoom, features);
            Assert.Contains(LobbyGameFeature.Tournaments, features);
            Assert.DoesNotContain(LobbyGameFeature.BuyUnlockMachine, features);
            // The user's level is copied, and the experience string is parsed into a number.
            Assert.Equal(14, user.level);
            Assert.Equal(1250.5, user.experience);
            Directory.Delete(root, true);
        }
    }
}
