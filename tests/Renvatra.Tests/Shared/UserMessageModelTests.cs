/*
 * Checks that a user message whose JSON gives content type 0 comes out as Video, a type taken from
 * its URL, while the id and the URL pass through unchanged.
 */
using BRITEVEX.InApp.API.Model;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class UserMessageModelTests
    {
        [Fact]
        public void UnsetContentTypeIsTakenFromTheUrl()
        {
            const string json = "{\"id\":7,\"contentType\":0,\"priority\":3,\"data\":{\"type\":1,\"url\":\"http://127.0.0.1/inapp/promo.BIK\"}}";

            var message = JsonConvert.DeserializeObject<UserMessageModel>(json);

            Assert.Equal(7, message.Id);
            Assert.Equal(MessageContentType.Video, message.ContentType);
            Assert.Equal("http://127.0.0.1/inapp/promo.BIK", message.Url);
        }
    }
}
