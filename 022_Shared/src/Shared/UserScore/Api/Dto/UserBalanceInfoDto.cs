/*
 * Holds a coin balance and reads it from JSON through a custom converter. The converter treats the
 * current token itself as the coin count instead of reading object fields.
 */
using System;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;

namespace BRITEVEX.Shared.UserScore.Api.Dto
{
    [JsonConverter(typeof(UserScoreJsonConverter))]
    public class UserBalanceInfoDto
    {
        public double coins;
        public static readonly UserBalanceInfoDto Empty = new UserBalanceInfoDto();
    }
    
    public class UserScoreJsonConverter : JsonConverter
    {
        /// <summary>
        /// A scalar token such as 1500 or "1500" becomes coins = 1500, parsed with the invariant
        /// culture. A null token value converts to 0.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer) =>
            new UserBalanceInfoDto {coins = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture)};

        public override bool CanConvert(Type objectType) => objectType.GetTypeInfo().IsSubclassOf(typeof(double));

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            throw new NotSupportedException();

        /// <summary>
        /// With CanWrite false, Json.NET serialises this type with its default writer and never
        /// calls WriteJson.
        /// </summary>
        public override bool CanWrite => false;
    }
}
