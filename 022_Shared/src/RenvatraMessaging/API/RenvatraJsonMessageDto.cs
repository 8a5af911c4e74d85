using Newtonsoft.Json.Linq;

namespace BRITEVEX.Messaging
{
    /// <summary>
    ///     DTO is used only while parsing json and should not be referenced anywhere in code
    /// </summary>
    public class RenvatraJsonMessageDto
    {
        public string id;
        public string type;
        public JToken payload;
    }
}
