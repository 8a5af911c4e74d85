/*
 * Tests how server answers become the machine's SpinResponseEx and how AsNre turns them back into
 * NRE spin answers. Start-game answers, share tokens, fractional bets, five-in-row icon choice,
 * provider conversion and free-spin begin detection are each checked. The free-spins test shares
 * one provider across four conversions, so the order of those calls is part of what it checks.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.GameNRE.Model.NreClientConfig;
using BRITEVEX.GameNRE.Model.NreClientConfig.MinTotalBetGroups;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Sharing.API.Model;
using Newtonsoft.Json;
using ReelsEngine.BaseGame.ReelNetAPI;
using Xunit;

namespace Renvatra.Tests.Spin
{
    public class SpinResponseTests
    {
        /// <summary>
        /// The last spin result carries two features. The first has the numeric winType 15 and an
        /// object value, which are read as a checkpoint. The second is a FREE_SPINS trigger with
        /// the value 10. The client config holds one min-total-bet group.
        /// </summary>
        private const string StartGameJson = @"{
            ""linesCount"": 25,
            ""reelsToSpin"": [[1,2,3],[4,5,6]],
            ""lastSpinResult"": {
                ""viewReels"": [[1,2,3],[4,5,6]], ""winAmount"": 150.5, ""totalBet"": 500,
                ""features"": [
                    { ""triggerId"": 7, ""triggerType"": ""ICON"", ""winType"": 15, ""values"": [{ ""coordinate"": 3, ""id"": 2 }], ""targetId"": 1, ""targetType"": ""REEL"" },
                    { ""triggerId"": 8, ""triggerType"": ""ICON"", ""winType"": ""FREE_SPINS"", ""values"": [10] }
                ]
            },
            ""userStatus"": { ""balanceInCoins"": 12000 },
            ""userLevel"": { ""level"": 12, ""nextLevelExperience"": 5000, ""prevLevelExperience"": 4000 },
            ""clientConfig"": { ""MIN_TOTAL_BET_GROUPS"": [[{ ""id"": 1, ""minTotalBet"": 250 }]] }
        }";

        [Fact]
        public void StartGameAnswerReadsAsTheSpinOfItsLastResult()
        {
            var start = JsonConvert.DeserializeObject<NreStartGameResponse>(StartGameJson);
            // The start-game wrapper is held in a variable of the base type SpinResponseEx, and
            // AsNre is called on that variable.
            SpinResponseEx response = new StartGameResponseEx { RawResponse = start };

            var spin = response.AsNre();

            // The converted spin's result is the start answer's lastSpinResult instance itself,
            // with the user level and status carried over.
            Assert.Same(start.lastSpinResult, spin.spinResult);
            Assert.Equal(12, spin.userLevel.level);
            Assert.Equal(12000, spin.userStatus.balanceInCoins);
            Assert.Equal(500, spin.GameResponseDto.BetInfoDto.TotalBet);
            // The numeric winType 15 is read as FeaturesType.Checkpoint, and its value object
            // {coordinate 3, id 2} becomes an NreCheckpointInfo.
            var checkpoint = Assert.IsType<NreCheckpointInfo>(spin.spinResult.features[0].Values[0]);
            Assert.Equal(FeaturesType.Checkpoint, spin.spinResult.features[0].WinType);
            Assert.Equal(3, checkpoint.coordinate);
            Assert.Equal(FeaturesType.FreeSpins, spin.spinResult.features[1].WinType);
            // A FREE_SPINS value stays a plain number that casts to int 10.
            Assert.Equal(10, (int)spin.spinResult.features[1].Values[0]);
            // The groups are stored under their ClientConfigType key and cast back to the array;
            // the first group's first range has the minimum 250.
            var betGroups = (NreMinTotalBetGroup[])start.clientConfig.Groups[ClientConfigType.MinTotalBetGroups];
            Assert.Equal(250, betGroups[0].Ranges[0].minTotalBet);
        }

        [Fact]
        public void SpinAnswerKeepsItsShareTokens()
        {
            // The event names arrive as a known name, as the number 1, and as an unknown name. The
            // assertion shows these read as FiveInRow, LevelUp and Giftless in that order.
            var spin = JsonConvert.DeserializeObject<NreSpinResponse>(
                @"{ ""spinResult"": { ""winAmount"": 10 }, ""sharedTokens"": [ { ""eventName"": ""FIVE_IN_ROW"", ""evidenceToken"": ""abc"" }, { ""eventName"": 1, ""evidenceToken"": ""lvl"" }, { ""eventName"": ""NO_SUCH"", ""evidenceToken"": ""x"" } ] }");
            var response = new SpinResponseEx { RawResponse = spin };

            var tokens = response.AsNre().sharedTokens;

            Assert.Equal(new[] { SharingEvent.FiveInRow, SharingEvent.LevelUp, SharingEvent.Giftless }, tokens.Select(t => t.eventName));
            Assert.Equal("abc", tokens[0].evidenceToken);
        }

        [Fact]
        public void SpinAnswerKeepsAFractionalTotalBet()
        {
            var spin = JsonConvert.DeserializeObject<NreSpinResponse>(@"{ ""spinResult"": { ""totalBet"": 2.5 } }");

            // The total bet of 2.5 reaches the bet info DTO without rounding.
            Assert.Equal(2.5, spin.GameResponseDto.BetInfoDto.TotalBet);
        }

        [Fact]
        public void FiveInRowIconIsTheBestFiveIconLineIconThatIsNoWild()
        {
            // Line [0..4] is row 0 and holds 9,9,3,3,3 for 80. Line [5..9] is row 1 and holds five
            // 4s for 20. Line [5,6,7] has only three icons, so its 500 doesn't count.
            var response = new SpinResponseEx
            {
                // ViewReels[reel][row]; a line index p stands for reel p % 5, row p / 5.
                ViewReels = new List<List<int>> { new List<int> { 9, 4 }, new List<int> { 9, 4 }, new List<int> { 3, 4 }, new List<int> { 3, 4 }, new List<int> { 3, 4 } },
                WinLines = new List<Line>
                {
                    new Line { IconsIndexes = new List<int> { 5, 6, 7, 8, 9 }, WinAmount = 20 },
                    new Line { IconsIndexes = new List<int> { 0, 1, 2, 3, 4 }, WinAmount = 80 },
                    new Line { IconsIndexes = new List<int> { 5, 6, 7 }, WinAmount = 500 },
                }
            };

            // The best five-icon line is the 80 line. With 9 given as wild, its first icon that is
            // not wild is 3.
            Assert.Equal(3, response.FiveInRowIconId(new List<int> { 9 }));
            // With no win lines the result is -1.
            Assert.Equal(-1, new SpinResponseEx { WinLines = new List<Line>() }.FiveInRowIconId(new List<int>()));
        }

        private static string Spin(string result)
        {
            // Wraps the given spinResult fields in a full answer. Bet id is 3 and the multiplier
            // is 2; the user has balance 900, experience 70 and level 4. Rewards are 5000 coins,
            // the win type is MEGA_WIN and forced in-app is set.
            return @"{ ""spinResult"": { ""bet"": { ""id"": 3, ""value"": 50 }, ""betMultiplier"": { ""id"": 1, ""value"": 2 }, ""linesCount"": 20, " + result + @" },
                ""userStatus"": { ""balanceInCoins"": 900, ""experience"": 70 }, ""userLevel"": { ""level"": 4, ""nextLevelExperience"": 100 },
                ""rewards"": { ""rewardCointAmount"": 5000, ""maxBetValue"": 200 }, ""winType"": ""MEGA_WIN"", ""isForcedInApp"": true }";
        }

        [Fact]
        public void NreSpinAnswerBecomesTheMachinesSpinResponse()
        {
            var raw = JsonConvert.DeserializeObject<NreSpinResponse>(Spin(
                @"""viewReels"": [[1,2,3],[4,5,6]], ""winAmount"": 75, ""winLines"": [ { ""lineId"": 2, ""icons"": [0,1,2], ""winAmount"": 75 } ]"));

            var response = new NreSpinResponseProvider().ConvertObject(raw);

            // the server sends rows of icons; the machine reads reels
            Assert.Equal(new[] { new List<int> { 1, 4 }, new List<int> { 2, 5 }, new List<int> { 3, 6 } }, response.ViewReels);
            // The server's lineId 2 becomes LineIndex 2, and the icon indexes are kept as sent.
            var line = Assert.Single(response.WinLines);
            Assert.Equal(2, line.LineIndex);
            Assert.Equal(new List<int> { 0, 1, 2 }, line.IconsIndexes);
            Assert.Equal(75, response.WinAmount);
            Assert.Equal(3, response.Bet.BetId);
            // MultiplierValue comes from betMultiplier's value 2, not from the bet's value 50.
            Assert.Equal(2, response.Bet.MultiplierValue);
            Assert.Equal(4, response.UserStatus.Level);
            Assert.Equal(900, response.UserStatus.Balance);
            // The server's rewardCointAmount field fills LevelUpRewards.Coins.
            Assert.Equal(5000, response.LevelUpRewards.Coins);
            Assert.Equal(WinType.MegaWin, response.WinType);
            Assert.True(response.IsForcedInApp);
            // AsNre hands back the very answer the response was converted from.
            Assert.Same(raw, response.AsNre());
        }

        [Fact]
        public void FreeSpinsBeginOnTheirScatterAndOnARetriggerAfterACollapse()
        {
            // The same provider converts the four spins in this order. Per the asserts, the
            // collapsing retrigger to 12 is not yet a begin, while the spin after it, with 15, is
            // one.
            var provider = new NreSpinResponseProvider();
            var scatter = provider.ConvertObject(JsonConvert.DeserializeObject<NreSpinResponse>(Spin(
                @"""viewReels"": [[1]], ""scatter"": true, ""scatterType"": ""FREE_SPINS"", ""freeSpins"": 10, ""collapsing"": true")));
            var next = provider.ConvertObject(JsonConvert.DeserializeObject<NreSpinResponse>(Spin(
                @"""viewReels"": [[1]], ""freeSpins"": 9")));
            var retrigger = provider.ConvertObject(JsonConvert.DeserializeObject<NreSpinResponse>(Spin(
                @"""viewReels"": [[1]], ""freeSpins"": 12, ""collapsing"": true")));
            var afterCollapse = provider.ConvertObject(JsonConvert.DeserializeObject<NreSpinResponse>(Spin(
                @"""viewReels"": [[1]], ""freeSpins"": 15")));

            Assert.True(scatter.FreeSpins.IsBegin);
            Assert.False(scatter.IsScatter); // a free-spins scatter starts free spins, not a scatter game
            Assert.False(next.FreeSpins.IsBegin);
            Assert.False(retrigger.FreeSpins.IsBegin);
            Assert.True(afterCollapse.FreeSpins.IsBegin);
        }
    }
}
