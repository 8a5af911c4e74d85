/*
 * Converts a server spin with one FREE_SPINS trigger and checks what the machine response derives
 * from it: the trigger's WinType, the free spins won from the trigger's value, an empty feature
 * state list, and icons looked up by position.
 */
using System;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Spin
{
    public class SpinResponseFeaturesTests
    {
        [Fact]
        public void ConvertedSpinCarriesItsTriggeredFeaturesAndIconsByPosition()
        {
            var raw = JsonConvert.DeserializeObject<NreSpinResponse>(@"{ ""spinResult"": {
                ""bet"": { ""id"": 1, ""value"": 10 }, ""betMultiplier"": { ""id"": 1, ""value"": 1 }, ""viewReels"": [[1,2,3],[4,5,6]],
                ""features"": [ { ""triggerId"": 8, ""triggerType"": ""ICON"", ""winType"": ""FREE_SPINS"", ""values"": [10] } ] } }");

            var response = new NreSpinResponseProvider().ConvertObject(raw);

            Assert.True(Array.Exists(response.FeaturesTrigger, f => f.WinType == FeaturesType.FreeSpins));
            // The trigger's values are [10], and that number is what FreeSpinsWon reports.
            Assert.Equal(10, response.FreeSpinsWon);
            Assert.Empty(response.FeatureStates);
            // position = row * reels + reel: the second row's first icon
            Assert.Equal(4, response.Icons.ByPositions(3).Single().IconId);
        }
    }
}
