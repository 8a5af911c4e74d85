/*
 * Checks that CommonResponse reads an index-keyed icon object into an ordered array and turns
 * nested JSON into plain CLR values.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.GameNRE;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class CommonResponseJsonTests
    {
        [Fact]
        public void BonusStep_ReadsIndexKeyedIconsAndNestedValues()
        {
            const string json = "{\"bonusState\":\"PICK\",\"zIcons\":{\"10\":\"c\",\"2\":\"b\",\"0\":\"a\"}," +
                                "\"additionalValues\":{\"multiplier\":3,\"picks\":[1,{\"prize\":50}]}}";

            var response = JsonConvert.DeserializeObject<CommonResponse>(json);

            // The keys "10", "2" and "0" are expected to be ordered by their numeric index, not by
            // text or by their order in the JSON, which gives a, b, c.
            Assert.Equal(new object[] { "a", "b", "c" }, response.zIcons);
            Assert.Equal(3L, response.additionalValues["multiplier"]);
            // JSON integers come back as long (3L), arrays as object[], and nested objects as
            // Dictionary<string, object>.
            var picks = (object[])response.additionalValues["picks"];
            Assert.Equal(50L, ((Dictionary<string, object>)picks[1])["prize"]);
        }
    }
}
