using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame332;
using BRITEVEX.Shared.API.Model.GameNRE;
using NewMinigameEngine.Selections;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // Mini game 332 (Save Wendy): a pick in the fight goes to the server through the Processor; the game's WendyConverter
    // reads what the pick won from the values and, once Hook has no life left, ends the fight with Wendy's win.
    public class SaveWendyPickTests
    {
        private sealed class Server : IMiniGameApi
        {
            private readonly CommonResponse _answer;
            public int Asked = -1;
            public Server(CommonResponse answer) { _answer = answer; }
            public Task<CommonResponse> StartBonusGameRequest(int userChoice) { return Task.FromResult(_answer); }
            public Task<CommonResponse> BonusActionRequest(int userChoice, string addInfo) { Asked = userChoice; return Task.FromResult(_answer); }
        }

        [Fact]
        public async Task The_pick_that_takes_Hooks_last_life_wins_the_fight()
        {
            var server = new Server(new CommonResponse
            {
                userSelection = 1, amount = 2500, levelAmount = 500,
                values = new[] { (int) WinTypes.GoldenBrick, (int) WinTypes.PeterBeat }, additionalIcons = new object[] { 0, 2 }
            });

            var pick = await new Processor(server, null).Process(new SelectionResult { SelectedIndex = 1 }, new WendyConverter());

            Assert.Equal(1, server.Asked);
            Assert.Equal(WinTypes.PeterBeat, pick.WinType);
            Assert.Equal(WendyGameState.WendyWin, pick.State);
            Assert.Equal(2500, pick.TotalWin);
        }
    }
}
