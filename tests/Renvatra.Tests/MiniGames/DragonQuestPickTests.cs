using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame12;
using BRITEVEX.Shared.API.Model.GameNRE;
using NewMinigameEngine.Selections;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // Mini game 12 (dragon quest): a card pick goes to the server through the Processor; the game's PickConverter reads
    // each card of the answer (0 lose, -1 big win, else points) and the server's double amounts as the round's totals.
    public class DragonQuestPickTests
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
        public async Task A_card_pick_reads_each_card_of_the_answer()
        {
            var server = new Server(new CommonResponse { userSelection = 2, amount = 1500, levelAmount = 300, icons = new[] { 0, -1, 300 } });

            var pick = await new Processor(server, null).Process(new SelectionResult { SelectedIndex = 2 }, new PickConverter());

            Assert.Equal(2, server.Asked);
            Assert.Equal(2, pick.Selection);
            Assert.Equal(new[] { PickDto.PickType.Lose, PickDto.PickType.BigWin, PickDto.PickType.Win }, pick.PickTypes);
            Assert.Equal(300, pick.LevelAmount);
            Assert.Equal(1500, pick.TotalWin);
        }
    }
}
