using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using RemoteResources;
using SM.Segmentation.API;
using Xunit;
using LobbyGameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
using SegmentGameFeature = SM.Segmentation.API.GameFeature;
using LoginMode = BRITEVEX.Shared.Common.Model.LoginMode;

namespace Renvatra.Tests.Lobby
{
    public class GamesRepositoryCachedFactoryTests
    {
        private sealed class UserInfo : IUserInfoProvider
        {
            public int UserLevel { get { return 14; } }
            public string Experience { get { return "1250.5"; } }
            public string XpToNextLevel { get { return "300"; } }
            public float Progress { get { return 0.5f; } }
            public string NextLevelReward { get { return string.Empty; } }
            public event Action ProgressChanged { add { } remove { } }
        }

        [Fact]
        public void Create_BuildsTheRepositoryFromTheMachinesByType_AndKeepsIt()
        {
            GameInfoDto[] games = null;
            GameFeatures features = null;
            GetUserInfoResponse user = null;
            GamesRepository.Factory factory = (g, f, u, m) =>
            {
                games = g;
                features = f;
                user = u;
                return new GamesRepository(null, new GameInfoDto[0], new ProgressReporter<int>(), f, u, m);
            };
            var featureProvider = new FeatureProvider();
            featureProvider.Update(new SegmentationProfile(new[] { SegmentGameFeature.Classics.ToString(), SegmentGameFeature.Tournaments.ToString() }));
            var machines = new Dictionary<string, MachineModel[]>
            {
                { MachineType.Classic, new[] { new MachineModel { MachineId = 7, MachineName = "Seven", LevelType = 3 } } },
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

            Assert.Same(repository, cached.Instance);
            Assert.Equal(new[] { 3, 7 }, games.Select(g => g.generic_game_type_id));
            Assert.Equal(new[] { 1, 1 }, games.Select(g => g.room_type));
            Assert.Equal(new[] { 1, 2 }, games.Select(g => g.game_position));
            Assert.Equal(1, games[0].is_maintenance);
            Assert.Equal(20, games[0].level_type);
            Assert.Contains(LobbyGameFeature.ClassicRoom, features);
            Assert.Contains(LobbyGameFeature.Tournaments, features);
            Assert.DoesNotContain(LobbyGameFeature.BuyUnlockMachine, features);
            Assert.Equal(14, user.level);
            Assert.Equal(1250.5, user.experience);
        }
    }
}
