/*
 * Checks JsonDeserializer, which fills a typed object from the dictionary tree that JSONReader
 * produces, matching members through JSONValue names and JSONKey markers. The slot config test
 * covers nested objects, arrays, a scalar read into an array, a colon-separated path into a nested
 * object, and absent keys. The smaller types cover reading an object map into an array, enums
 * given by name, and required values.
 */
using System;
using System.Collections.Generic;
using Evtero.JSON;
using Xunit;
using SlotConfig = BRITEVEX.Machines.Slots.Config.Dto.Config;

namespace Renvatra.Tests.Evtero.Ext
{
    public class JsonDeserializerTests
    {
        /// <summary>
        /// reelsHeight is a bare 3, and wins holds linesBlink and blinkTime, which the config type
        /// reads through paths instead of same-named members.
        /// </summary>
        private const string ConfigJson = @"{
            ""staticConfig"": { ""reels"": [[1,2,3],[4,5]], ""spinFramerate"": 60.0, ""reelsHeight"": 3 },
            ""regularSpin"": {
                ""spinSpeed"": 1500, ""directions"": [1,-1],
                ""wins"": { ""linesBlink"": 3, ""blinkTime"": 400 },
                ""spinDuration"": { ""spinStartDelay"": 100, ""continueDuration"": 900 },
                ""useAnticipation"": true
            }
        }";

        /// <summary>
        /// Reads the text into nested dictionaries, then maps the root onto SlotConfig; the
        /// dictionary cast requires a JSON object at the root.
        /// </summary>
        private static SlotConfig Read(string json)
        {
            var dict = (Dictionary<string, object>)new JSONReader().Read(json);
            return (SlotConfig)new JsonDeserializer(typeof(SlotConfig)).Deserialize(dict);
        }

        [Fact]
        public void SlotConfigIsReadThroughItsJsonValueAttributes()
        {
            var config = Read(ConfigJson);

            Assert.Equal(new[] { 4, 5 }, config.staticConfig.reels[1]);
            Assert.Equal(60, config.staticConfig.spinFramerate);
            Assert.Equal(new[] { 3 }, config.staticConfig.reelsHeight); // a single value read as Array
            Assert.Equal(1500, config.regularSpin.spinSpeed);
            Assert.Equal(new[] { 1, -1 }, config.regularSpin.directions);
            Assert.Equal(3, config.regularSpin.winsBlinks);               // "wins:linesBlink" path
            Assert.Equal(400, config.regularSpin.winsBlinksDuration);
            Assert.Equal(900, config.regularSpin.spinDuration.continueDuration);
            Assert.True(config.regularSpin.UseAntisipation);
            Assert.Null(config.freeSpin);                                   // absent keys leave the member alone
        }

        /// <summary>
        /// Name receives the map key the entry was stored under; Kind is read from "kind", and the
        /// test gives it in lower case, so enum names match regardless of case.
        /// </summary>
        private class Frame
        {
            [JSONKey] public string Name;
            [JSONValue(Name = "kind")] public DayOfWeek Kind;
        }

        private class Sheet
        {
            /// <summary>
            /// IsRequired turns a missing "frames" key into a FormatException instead of leaving
            /// the array null.
            /// </summary>
            [JSONValue(Name = "frames", IsRequired = true)] public Frame[] Frames;
        }

        [Fact]
        public void MapOfObjectsGivesItsKeysToJsonKeyMembersAndEnumsReadByName()
        {
            // frames is a JSON object rather than an array, and each entry becomes one Frame, with
            // its key placed in Name.
            var dict = (Dictionary<string, object>)new JSONReader().Read(@"{ ""frames"": { ""a"": { ""kind"": ""monday"" } } }");

            var sheet = (Sheet)new JsonDeserializer(typeof(Sheet)).Deserialize(dict);

            Assert.Equal("a", sheet.Frames[0].Name);
            Assert.Equal(DayOfWeek.Monday, sheet.Frames[0].Kind);
        }

        [Fact]
        public void MissingRequiredValueIsAnError()
        {
            var dict = (Dictionary<string, object>)new JSONReader().Read("{}");

            Assert.Throws<FormatException>(() => new JsonDeserializer(typeof(Sheet)).Deserialize(dict));
        }
    }
}
