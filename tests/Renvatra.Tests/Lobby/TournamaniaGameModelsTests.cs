using System;
using BRITEVEX.Tournamania.API.Contest.Dto;
using Xunit;
using NewerIcon = BRITEVEX.Games.API.Model.GameIconViewModel;
using NewerContest = BRITEVEX.Tournamania.API.Model.ContestInfoModel;
using OlderContest = BRITEVEX.Shared.Tournamania.Model.ContestInfoModel;
using OlderGame = BRITEVEX.Shared.Common.Model.GameModel;
using OlderIcon = BRITEVEX.Shared.Common.Model.GameIconViewModel;

namespace Renvatra.Tests.Lobby
{
    // The in-game Tournamania panel's games come from the older icon builder, go to the newer controller (which
    // launches the clicked one) and back to the older icon view: a click on the view reaches the controller.
    public class TournamaniaGameModelsTests
    {
        [Fact]
        public void AnOlderIconThroughTheNewerOneAndBackCarriesItsGameAndItsClicks()
        {
            // The older repository makes its models from the lobby's game list (GameModel.Create); only the fields read here are set.
            var game = (OlderGame)Activator.CreateInstance(typeof(OlderGame), true);
            game.GameId = 42;
            game.Name = "Wild Reels";
            game.ResourceFile = "game42";
            var older = new OlderIcon { GameModel = game };

            NewerIcon newer = older;
            NewerIcon clicked = null;
            newer.Clicked += icon => clicked = icon;
            OlderIcon shownByTheView = newer;
            shownByTheView.Click();

            Assert.Same(newer, clicked);
            Assert.Same(newer, (NewerIcon)older);
            Assert.Equal(42, newer.GameModel.GameId);
            Assert.Equal("Wild Reels", newer.GameModel.Name);
            Assert.Equal(42, shownByTheView.GameModel.GameId);
        }

        [Fact]
        public void TheWatchedContestEndsWhenTheOlderOneDoes()
        {
            var response = new ContestInfoResponse
            {
                Id = 7,
                userInContest = true,
                clientContestInfoDto = new ClientContestInfoDto { ttf = 90000, duration = 3600000, totalPlayersCount = 120, rangeFrom = 5, rangeTo = 30 }
            };
            var older = new OlderContest(response, DateTime.MaxValue);

            NewerContest newer = older;

            Assert.Equal(7, newer.Id);
            Assert.True(newer.IsInContest);
            Assert.Equal(older.EndTime, newer.EndTime);
            Assert.Equal(TimeSpan.FromHours(1), newer.Duration);
            Assert.Equal(120, newer.TotalPlayers);
            Assert.Equal(5, newer.LevelFrom);
        }
    }
}
