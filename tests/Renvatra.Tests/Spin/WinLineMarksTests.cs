/*
 * Converts one spin with two win lines and checks that each line's scatter or bonus flag from the
 * server lands on the matching machine line, while the other flag stays false.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Providers;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Spin
{
    public class WinLineMarksTests
    {
        [Fact]
        public void TheServersScatterAndBonusMarksOfAWinLineReachTheMachinesLine()
        {
            // The first line carries only scatter and the second only bonus; the assertions read
            // them back by index 0 and 1 in the order sent.
            var raw = JsonConvert.DeserializeObject<NreSpinResponse>(@"{ ""spinResult"": { ""bet"": { ""id"": 1, ""value"": 10 }, ""betMultiplier"": { ""id"": 1, ""value"": 1 },
                ""viewReels"": [[1,2,3]], ""winLines"": [ { ""lineId"": 0, ""icons"": [0,2], ""winAmount"": 40, ""scatter"": true },
                                                         { ""lineId"": 3, ""icons"": [1], ""winAmount"": 5, ""bonus"": true } ] },
                ""userStatus"": { ""balanceInCoins"": 100 }, ""userLevel"": { ""level"": 1 } }");

            var lines = new NreSpinResponseProvider().ConvertObject(raw).WinLines;

            Assert.True(lines[0].IsScatter);
            Assert.False(lines[0].IsBonus);
            Assert.True(lines[1].IsBonus);
            Assert.False(lines[1].IsScatter);
        }
    }
}
