/*
 * Sends a pick through Processor to a stub IMiniGameApi that returns a fixed CommonResponse, and
 * turns the answer into a result with mini game 42's RoundConverter; the tests check the index
 * that reached the server, the converted result, the response Processor keeps as LastResponse, and
 * that ProcessStart without a start answer throws.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame42;
using BRITEVEX.Shared.API.Model.GameNRE;
using NewMinigameEngine.Exceptions;
using NewMinigameEngine.Selections;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // A mini game's pick on the new engine: the Processor sends the picked index to the server and the game's converter
    // turns the answer into the round's result; where the server answered for another pick, the round takes the server's.
    public class MiniGamePickTests
    {
        private sealed class Server : IMiniGameApi
        {
            private readonly CommonResponse _answer;
            public int Asked = -1;
            public Server(CommonResponse answer) { _answer = answer; }
            public Task<CommonResponse> StartBonusGameRequest(int userChoice) { return Task.FromResult(_answer); }
            /// <summary>
            /// Records the index Processor sent; -1 means BonusActionRequest was never called.
            /// </summary>
            public Task<CommonResponse> BonusActionRequest(int userChoice, string addInfo) { Asked = userChoice; return Task.FromResult(_answer); }
        }

        [Fact]
        public async Task A_pick_comes_back_as_the_rounds_result()
        {
            // amount 500 makes the round a win with TotalWin 500, and userSelection 1 matches the
            // pick.
            var answer = new CommonResponse { userSelection = 1, amount = 500, levelAmount = 500, icons = new[] { 0, 500, 0 } };
            var server = new Server(answer);
            var processor = new Processor(server, null);
            var pick = new SelectionResult { SelectedIndex = 1 };

            var dto = await processor.Process(pick, new RoundConverter());

            Assert.Equal(1, server.Asked);
            Assert.True(dto.IsWin);
            Assert.Equal(500, dto.TotalWin);
            Assert.Equal(new[] { 0, 500, 0 }, dto.Icons);
            Assert.Same(answer, processor.LastResponse);
        }

        [Fact]
        public async Task The_servers_pick_wins_over_the_players()
        {
            // The server answers for index 2 although the player picked 0.
            var server = new Server(new CommonResponse { userSelection = 2, amount = 0, levelAmount = 0, icons = new[] { 0, 0, 0 } });
            var pick = new SelectionResult { SelectedIndex = 0 };

            var dto = await new Processor(server, null).Process(pick, new RoundConverter());

            Assert.False(dto.IsWin);
            // Process writes the server's selection back into the caller's SelectionResult.
            Assert.Equal(2, pick.SelectedIndex);
        }

        [Fact]
        public void Starting_without_a_start_answer_fails()
        {
            // No start answer was given to this Processor, so ProcessStart throws
            // NoResponseException.
            Assert.Throws<NoResponseException>(() => new Processor(null).ProcessStart(new RoundConverter()));
        }
    }
}
