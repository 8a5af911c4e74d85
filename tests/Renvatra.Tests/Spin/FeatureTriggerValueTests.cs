/*
 * Checks how a converted spin response finds a typed value among its feature triggers. The server
 * JSON is deserialized and converted by NreSpinResponseProvider. TryGetFirstFeatureTriggerValue
 * then looks for an NreReelStripMessage under triggers chosen by a predicate, either reading it
 * from JSON or returning an already typed value.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Spin
{
    public class FeatureTriggerValueTests
    {
        // LucyOnReelsPromotionIconInjectComponent reads the RANDOM_REEL_STRIPS trigger's reel strips of a converted spin;
        // other triggers and values that aren't a strip message are passed over.
        [Fact]
        public void FirstTriggerValue_IsTheFirstValueOfTheType_OrReadFromItsJson()
        {
            // The RANDOM_REEL_STRIPS trigger holds the string "x" and then a JSON object, so the
            // lookup has to pass over "x" and read the object as a strip message with reelStrip
            // [[1,2],[3,9]].
            var raw = JsonConvert.DeserializeObject<NreSpinResponse>(@"{ ""spinResult"": {
                ""bet"": { ""id"": 1, ""value"": 10 }, ""betMultiplier"": { ""id"": 1, ""value"": 1 }, ""viewReels"": [[1,2,3],[4,5,6]],
                ""features"": [
                    { ""triggerId"": 8, ""triggerType"": ""ICON"", ""winType"": ""FREE_SPINS"", ""values"": [10] },
                    { ""triggerId"": 0, ""triggerType"": ""RANDOM_REEL_STRIPS"", ""values"": [ ""x"", { ""reelStrip"": [[1,2],[3,9]] } ] } ] } }");
            var response = new NreSpinResponseProvider().ConvertObject(raw);

            Assert.True(response.TryGetFirstFeatureTriggerValue(t => t.TriggerType == "RANDOM_REEL_STRIPS", out NreReelStripMessage read));
            Assert.Equal(new[] { 3, 9 }, read.reelStrip[1]);
            // No trigger has the type "NONE", so the lookup reports false.
            Assert.False(response.TryGetFirstFeatureTriggerValue(t => t.TriggerType == "NONE", out NreReelStripMessage _));

            var typed = new NreReelStripMessage();
            // The first trigger's values now hold an already typed message after "x". With a
            // predicate that accepts every trigger, that trigger is reached first, and the same
            // instance comes back, not a new message built from JSON.
            response.FeaturesTrigger[0].Values = new object[] { "x", typed };
            Assert.True(response.TryGetFirstFeatureTriggerValue(t => true, out NreReelStripMessage first));
            Assert.Same(typed, first);
        }
    }
}
